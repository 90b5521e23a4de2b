/*
 * Backs an availability button and a preferred-status indicator or filter entry for tools, and on
 * demand builds and shows an availability dialog. Each of the three constructors fills a different
 * subset of fields: a single object and order number, a ready-made brand-to-object-to-order-number
 * map with product infos, or just a brand and preferred flag for the filter role.
 * OnShowAvailability turns the map into an AvailabilityFrameViewModel whose global, local, Matrix
 * and realtime sections are added or left null depending on branding and inventory-service
 * capabilities, and then passes it to the window popup service. Equality and hashing look only at
 * the preferred-status flag.
 */
using System;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Common.Core;
using MiviNor.DataContracts.InventoryServices;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    using System.Linq;
    using Commands;
    using Common.ClientLocalizableResources;
    using Managers;
    using Services;
    using ServicesInterface.Branding;
    using View_Models.Availability;

    using static MiviNor.Client.Infrastructure.Services.InventoryService;
    using static Common.ClientLocalizableResources.Resource;
    public class ShowGlobalAvailabilityViewModel : IEquatable<ShowGlobalAvailabilityViewModel>
    {
        private readonly string _moduleName;
        private readonly string _catalogNumber;
        private readonly Brand _brand;
        private readonly List<IToolProductInfo> _productInfos;
        private readonly bool _showPreferredStatus;
        /// <summary>
        /// Keyed by brand, then by object id, with the order number as the value. The filter-role
        /// constructor leaves this null.
        /// </summary>
        private readonly Dictionary<Brand, Dictionary<long, string>> _brandToObjectIdToOrderNumber;
        private SimpleCommand _showAvailabilityCommand;
        private readonly bool _isForFilter;
        
        public ShowGlobalAvailabilityViewModel(long objectId, string orderNumber, string catalogNumber, Brand brand, bool showPreferredStatus = false, string moduleName = null, bool showAvailabilityButton = false)
        {
            // Wraps the single object in a one-brand, one-entry map so the dialog code handles
            // every constructor the same way.
            _brandToObjectIdToOrderNumber = new Dictionary<Brand, Dictionary<long, string>> { [brand] = new Dictionary<long, string> { [objectId] = orderNumber } };
            _catalogNumber = catalogNumber;
            _brand = brand;
            _showPreferredStatus = showPreferredStatus;
            _moduleName = moduleName;
            ShowAvailabilityButton = showAvailabilityButton;
        }

        /// <summary>
        /// Leaves _brand at its default and the preferred flag false, so this form only drives the
        /// availability dialog.
        /// </summary>
        public ShowGlobalAvailabilityViewModel(Dictionary<Brand, Dictionary<long, string>> brandToObjectIdToOrderNumber, List<IToolProductInfo> productInfos, string moduleName = null)
        {
            _brandToObjectIdToOrderNumber = brandToObjectIdToOrderNumber;
            _moduleName = moduleName;
            _productInfos = productInfos;
        }

        public ShowGlobalAvailabilityViewModel(Brand brand, bool showPreferredStatus, bool isForFilter = false)
        {
            _showPreferredStatus = showPreferredStatus;
            _isForFilter = isForFilter;
            _brand = brand;
        }

        public bool ShowPreferredStatusIcon
        {
            // In the filter role the flag is shown as FilterValueText instead of an icon.
            get { return _showPreferredStatus && !_isForFilter; }
        }
        public string PreferredStatusToolTip
        {
            get
            {
                // Looked up again on each read, from the brand's plugin setting.
                return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>().GetBrandPluginSettingValue(_brand, BrandSettingType.AllStarToolToolTip);
            }
        }
        public string FilterValueText
        {
           get
            {
                // IxmeTia uses the first-choice wording and every other brand uses the all-star
                // wording. Outside the filter role the text is empty.
                if (_showPreferredStatus && _isForFilter)
                {
                    return _brand == Enumerations.Enum.Brand.IxmeTia ? FirstChoiceFilterText : AllStarFilterText;
                }
                else if (!_showPreferredStatus && _isForFilter)
                {
                    return _brand == Enumerations.Enum.Brand.IxmeTia ? NoFirstChoiceFilterText : NoAllStarFilterText;
                }
                else
                {
                    return string.Empty;
                }
            }

        }

        public bool IsForFilter { get { return _isForFilter; } }

        public bool ShowAvailabilityButton { get; }

        public SimpleCommand ShowAvailabilityCommand
        {
            get
            {
                // Created once on first read; the caller argument is passed through to
                // OnShowAvailability.
                return _showAvailabilityCommand ??= new SimpleCommand(OnShowAvailability);
            }
        }

        public void OnShowAvailability(object caller)
        {
            // With no map entries the dialog is not opened.
            if (_brandToObjectIdToOrderNumber.AnyOpt())
            {
                var dialogVm = PrepareDialogFrameViewModel();

                ApplicationObjectsProvider.Instance.Get<IWindowPopupService>().ShowDialog(dialogVm);
            }
        }

        private AvailabilityFrameViewModel PrepareDialogFrameViewModel()
        {
            var aSession = ApplicationObjectsProvider.Instance.Get<ISession>();
            // Create is the statically imported InventoryService factory, given the current
            // session.
            var inventoryService = Create(aSession);
            GlobalAvailabilityViewModel globalAvailabilityViewModel = null;
            LocalAvailabilityViewModel localAvailabilityViewModel = null;
            // Example: map {A: {1: "X", 2: "Y"}, B: {3: "X"}} gives brands [A, B] and orderNumbers
            // ["X", "Y"].
            var brands = _brandToObjectIdToOrderNumber.Keys.Distinct().ToList();
            var orderNumbers = _brandToObjectIdToOrderNumber.Values.SelectMany(x => x.Values).Distinct().ToList();

            // The global section is built only when a branding entry for one of the present brands
            // reports CanCheckGlobalAvailability; otherwise it is passed as null.
            if (ClientBranding.Instance.Brands.Where(b => brands.Contains(b.Brand)).Any(b => b.CanCheckGlobalAvailability))
            {
                globalAvailabilityViewModel = new GlobalAvailabilityViewModel(inventoryService, _brandToObjectIdToOrderNumber);
            }

            // The QuartermaineSap local section is added only when a Ixrivik-kind brand is
            // present.
            if (brands.Any(b => b.IsIxrivikKindBrand()))
            {
                localAvailabilityViewModel = new LocalAvailabilityViewModel(inventoryService, _brandToObjectIdToOrderNumber, _productInfos, new InventorySystemInfo() { Type = InventorySystemType.QuartermaineSap });
            }

            // The Matrix local section is always built, whatever the brands.
            var matrixLocalAvailabilityViewModel = new LocalAvailabilityViewModel(inventoryService, _brandToObjectIdToOrderNumber, _productInfos, new InventorySystemInfo() { Type = InventorySystemType.Matrix });

            // The realtime Matrix section exists only when the inventory service reports it can
            // request Matrix local availability.
            var matrixRealtimeLocalAvailabilityViewModel = inventoryService.CanRequestMatrixLocalAvailability ? new MatrixLocalAvailabilityViewModel(inventoryService, _brandToObjectIdToOrderNumber) : null;

            var dialogViewModel = new AvailabilityFrameViewModel(
                Resource.AvailabilityHeader, globalAvailabilityViewModel, 
                localAvailabilityViewModel, matrixLocalAvailabilityViewModel, matrixRealtimeLocalAvailabilityViewModel, _moduleName, orderNumbers);
            return dialogViewModel;
        }

        public string ToolTip
        {
            get { return Resource.ShowAvailability; }
        }

        public bool Equals(ShowGlobalAvailabilityViewModel other)
        {
            // A null other makes the right side a null bool?, so the comparison is false.
            return _showPreferredStatus == other?._showPreferredStatus;
        }
        public override bool Equals(object obj)
        {
            // Any non-matching type becomes null through as and so compares unequal.
            return Equals(obj as ShowGlobalAvailabilityViewModel);
        }

        public override int GetHashCode()
        {
            // Hashes the same single flag that Equals compares, so equal instances hash alike.
            return _showPreferredStatus.GetHashCode();
        }
    }

}
