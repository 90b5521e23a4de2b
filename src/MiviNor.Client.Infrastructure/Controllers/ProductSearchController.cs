using System;

using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.Client.Infrastructure.Controllers
{
    /// <summary>
    /// Tool Search controller
    /// </summary>
    /// <seealso cref="ControllerBase" />
    public class ProductSearchController : SearchControllerBase
    {
        #region Contructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductSearchController"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="viewModel">The view model.</param>
        /// <param name="exceptionHandler">The exception handler.</param>
        public ProductSearchController(IApplicationContext context, ToolItemNodeViewModel viewModel, Action<Exception> exceptionHandler)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Both overrides do nothing, so this controller registers no commands and keeps no state.
        /// </summary>
        public override void Initialize(Action<Exception> exceptionHandler)
        {
        }

        /// <summary>
        /// Left empty; the context, view model and exception handler passed to the constructor are
        /// not stored.
        /// </summary>
        public override void IntializeControllerCommands()
        {
        }

        #endregion

    }
}
