/*
 * Base for tabbed mobile view models that holds a navigation bar, a tab list and a single current
 * child model. Assigning a different child starts closing the previous one and keeps that closing
 * task. Close clears the child and completes once both the child's closing and the base close have
 * finished.
 */
using System.Collections.ObjectModel;
using MiviNor.CommonMobile.Interfaces;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Models;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.MyShop
{
    public class TabbedViewModelBase : ModelBase, IModel
    {
        private ModelBase _currentViewModel;
        /// <summary>
        /// Only the most recent closing task is kept, and each child switch overwrites it.
        /// </summary>
        private Task _childClosingTask;
        public NavigationBarModel NavigationBarModel { get; set; }

        public ObservableCollection<MiviNor.Client.Infrastructure.ViewModels.MenuBarItemViewModel> Tabs { get; set; }

        /// <summary>
        /// Gets or sets CurrentViewModel
        /// </summary>
        public virtual ModelBase CurrentViewModel
        {
            get { return _currentViewModel; }
            set
            {
                // Assigning the same instance again does not close it, but the property change is
                // still raised.
                if (_currentViewModel != null && !ReferenceEquals(_currentViewModel, value))
                {
                    _childClosingTask = _currentViewModel.Close();
                }

                _currentViewModel = value;
                OnPropertyChanged("CurrentViewModel");
            }
        }

        public override Task Close()
        {
            CurrentViewModel = null;
            // The stored task can come from an earlier switch that has already finished, and
            // Task.WhenAll still accepts it.
            if (_childClosingTask != null)
            {
                return Task.WhenAll(_childClosingTask, base.Close());
            }

            return base.Close();
        }
    }
}
