/*
 * Swaps section models on the right side of a menu screen. A derived screen calls Initialize with
 * its breadcrumb model and fills Menu, then calls SetMainViewModel for each section it shows. Each
 * call records the requested type, marks the menu entries whose ModelType matches it exactly as
 * active, and creates the new section asynchronously. The previous section is closed only after
 * the new one exists, so the old one stays shown while the new one loads. WasClosed guards each
 * section so it is closed at most once, whether by a swap or by closing the whole screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.User
{
    /// <summary>
    /// Screen with a menu on the left and one section model (MainViewModel) on the right; showing
    /// another section closes the one shown before.
    /// </summary>
    public abstract class SplitViewWithMenuOnTheLeftSide<T> : ModelBase, IModel
        where T : class, IClosingAwareModel
    {
        private T _mainViewModel;

        public string Header { get; set; }

        public List<SplitViewMenuItem> Menu { get; set; }

        public NavigationBarModel NavigationBarModel { get; private set; }

        public T MainViewModel
        {
            get { return _mainViewModel; }
            private set { _mainViewModel = value; OnPropertyChanged(nameof(MainViewModel)); }
        }

        /// <summary>
        /// The type of the section shown or being created.
        /// </summary>
        public Type MainViewModelType { get; private set; }

        protected void Initialize(NavigationBarModel navigation)
        {
            NavigationBarModel = navigation;
        }

        protected Task SetMainViewModel<TModel>(Func<Task<TModel>> createModel) where TModel : T
        {
            // Set before creation finishes, so while loading it names the pending section.
            MainViewModelType = typeof(TModel);
            // A null Menu counts as empty, so a section can be shown before the menu is set.
            foreach (var item in (Menu ?? new List<SplitViewMenuItem>()).OfType<SplitSubViewMenuItem>())
            {
                item.IsActive = item.ModelType == typeof(TModel);
            }
            LoadingTask = ShowNewMainViewModel(createModel);
            return LoadingTask;
        }

        private async Task ShowNewMainViewModel<TModel>(Func<Task<TModel>> createModel) where TModel : T
        {
            T newViewModel = await createModel();
            T oldViewModel = MainViewModel;
            if (oldViewModel != null && !oldViewModel.WasClosed)
            {
                // The flag is set before awaiting Close, so a screen Close running meanwhile skips
                // this section.
                oldViewModel.WasClosed = true;
                await oldViewModel.Close();
                OldViewModelClosed(oldViewModel);
            }
            MainViewModel = newViewModel;
        }

        protected virtual void OldViewModelClosed(T mainViewModel)
        {
        }

        public override async Task Close()
        {
            // A section still being created is not closed here.
            T mainViewModel = MainViewModel;
            if (mainViewModel != null && !mainViewModel.WasClosed)
            {
                mainViewModel.WasClosed = true;
                await mainViewModel.Close();
            }
            await base.Close();
        }
    }
}
