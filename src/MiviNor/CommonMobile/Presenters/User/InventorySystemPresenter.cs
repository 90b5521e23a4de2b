/*
 * Wraps an InventoriesViewModel in a mobile model that exposes inventory-type submenu items and
 * the wrapped model. Close completes only after both the wrapped model's loading task and the base
 * close have finished. The outer presenter class only hosts the nested Model.
 */
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Client.Infrastructure.ViewModels.User;
using MiviNor.Common.Core;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.ClientLocalizableResources;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.User
{
    public class InventorySystemPresenter
    {
        public InventorySystemPresenter()
        {
        }

        public class Model : ModelBase, IClosingAwareModel, IModelWithDalViewModel
        {
            /// <summary>
            /// Static, so it is resolved once from the application object provider when the type
            /// initialises, and all instances share it.
            /// </summary>
            protected static IDispatcherContext Dispatcher = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();

            private readonly InventoriesViewModel _model;

            public Model(InventoriesViewModel model)
            {
                _model = model;
            }

            /// <summary>
            /// Expression-bodied, so the menu items are rebuilt from the inventory types on every
            /// read.
            /// </summary>
            public IList<TaskPanelSubmenuItem> SubmenuItems => _model.InventoryTypes.ShowMenuItems();
            #region IClosingAwareModel Members

            public override Task Close()
            {
                // A null LoadingTask counts as completed; base.Close starts immediately instead of
                // after the load, and the two are awaited together.
                return Task.WhenAll(_model.LoadingTask ?? TaskHelper.CompletedTask, base.Close());
            }
            #endregion

            public InventoriesViewModel DalViewModel => _model;

            #region IModelWithDalViewModel Implementation

            _Stubs.IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => _model;

            #endregion
        }
    }
}
