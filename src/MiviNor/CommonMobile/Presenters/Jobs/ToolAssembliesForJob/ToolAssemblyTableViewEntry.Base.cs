/*
 * Shared base for the tool-list table rows. It passes the row depth to
 * CatalogGradeOrderTableViewEntry, holds an add-to-cart enabled flag that notifies listeners, and
 * bases add-to-cart visibility on whether an add-to-cart action was supplied.
 */
using System;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems;

namespace MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob
{
    public abstract class ToolAssemblyTableViewEntry_Base : CatalogGradeOrderTableViewEntry
    {
        private bool _isAddToShoppingCartEnabled;

        public virtual bool IsAddToShoppingCartEnabled
        {
            get => _isAddToShoppingCartEnabled;
            internal set
            {
                // Skipping equal values keeps listeners from getting change notifications when
                // nothing changed.
                if (_isAddToShoppingCartEnabled == value) return;
                
                _isAddToShoppingCartEnabled = value;
                OnPropertyChanged(nameof(IsAddToShoppingCartEnabled));
            }
        }

        /// <summary>
        /// Computed on each read. Assigning AddToShoppingCart raises no notification, so a bound
        /// view only sees the change when it reads this again.
        /// </summary>
        public bool IsAddToShoppingCartVisible => AddToShoppingCart != null;

        internal virtual Action AddToShoppingCart { get; set; }
        internal virtual Func<bool> GetIsAddToShoppingCartEnabled { get; set; }

        public ToolAssembliesTabPresenter.ToolAssemblyListSpreadSheetRow SpreadSheetRow { get; set; }

        protected ToolAssemblyTableViewEntry_Base(int deepLevel) : base(deepLevel)
        {
        }
    }
}
