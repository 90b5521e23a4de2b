/*
 * Shows the quick search view in the activity area and can reset it. One view model is created on
 * the first ShowSearch and reused after that.
 */
namespace MiviNor.Client.Infrastructure.Controllers
{
    using System;
    using Activities;
    using Commands;
    using Interface;
    using Enumerations.Mcd;
    using Managers;
    using View_Models;
    using View;
    using ViewModels;

    public class QuickSearchController : ControllerBase
    {
        private readonly IApplicationContext _context;

        private QuickSearchViewModel _quickSearchViewModel;

        public QuickSearchController(IApplicationContext context)
        {
            _context = context;
        }

        public override void Initialize(Action<Exception> exceptionHandler)
        {
        }

        /// <summary>
        /// Does nothing until ShowSearch has created the view model.
        /// </summary>
        public void ResetQuickSearchViewModel()
        {
            if (_quickSearchViewModel != null)
            {
                _quickSearchViewModel.Reset();
            }
        }

        /// <summary>
        /// Reuses the existing view model, so earlier search state remains unless
        /// ResetQuickSearchViewModel was called.
        /// </summary>
        public void ShowSearch(IToolAssembly assembly, IQuickSearchSourceInfo sourceInfo)
        {
            if (_quickSearchViewModel == null)
            {
                _quickSearchViewModel = new QuickSearchViewModel(_context);
            }

            NotifyActiveViewModelChanged(_quickSearchViewModel); 
        }        
    }
}
