using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Availability;
using MiviNor.Common.Core;
using System;
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Holds the inventory service and loaded view state shared by the availability screens;
    /// derived classes set DataTransfer and LoadedViewModel.
    /// </summary>
    public abstract class AvailabilityViewModel : ViewModelBase
    {
        #region Protected Properties

        /// <summary>
        /// Gets and sets the service layer for inventory
        /// </summary>
        protected IInventoryService InventoryService { get; private set; }

        /// <summary>
        /// Gets the data transfer object
        /// </summary>
        public AvailabilityDataTransfer DataTransfer { get; protected set; }

        /// <summary>
        /// Only for availability column management - the key value pairs needed for columns whether available or not
        /// </summary>
        public List<Dictionary<String, Object>> ItemToColumnInfoKeyValuePair { get; protected set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the header of the availability page - the top left corner of the page. Needed to support legacy where header is used
        /// instead of title.
        /// </summary>
        public string Header
        {
            // Header and Text are one value, so setting either changes the other.
            get
            {
                return this.Text;
            }
            set
            {
                this.Text = value;
            }
        }

        protected Boolean IsViewModelLoaded { get; set; }

        /// <summary>
        /// Gets the view model used to update the availability
        /// </summary>
        public ViewModelBase LoadedViewModel { get; protected set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Updates the availability ViewModel
        /// </summary>
        /// <returns></returns>
        public virtual ViewModelBase UpdateViewModel()
        {
            // The base returns null; callers get a view model only where a derived class overrides
            // this.
            return null;
        }

        #endregion

        #region Protected Constructors

        protected AvailabilityViewModel(IInventoryService service)
        {
            this.InventoryService = service;
            // The list starts empty rather than null, so derived screens can add column entries
            // without checking for null first.
            ItemToColumnInfoKeyValuePair = new List<Dictionary<string, Object>>();
        }

        #endregion

        #region Protected Methods

        protected string GetBrandOrderNumberHeader(List<MiviNor.Enumerations.Enum.Brand> brands)
        {
            var header = MiviNor.Client.Infrastructure.Managers.ClientBranding.Instance.GetHeaderForBrands(brands, new List<String> { "OrderNumber" });
            // A null lookup result or a missing "OrderNumber" entry both fall back to the general
            // part-number label, so the header is never null unless that resource is.
            return header?.GetValueOrDefault("OrderNumber", null) ?? MiviNor.Common.ClientLocalizableResources.Resource.PartNumber;
        }

        #endregion
    }
}
