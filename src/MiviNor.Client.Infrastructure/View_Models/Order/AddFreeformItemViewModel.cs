/*
 * Backs a dialog for adding an item by material number, with an optional brand choice and an
 * optional quantity stepper. The constructor sets the starting brand, the visibility flags and a
 * quantity of 1, and may swap out an excluded starting brand. Changing SelectedBrand recomputes
 * IsOtherBrandSelected and re-raises OrderNumberText. Quantity changes refresh both stepper
 * commands. CanOk allows confirmation only with a non-blank material number, a positive quantity
 * and, when the other brand is in effect, non-blank brand text.
 */
using System;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using System.Runtime.CompilerServices;
using MiviNor.Enumerations.Enum;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
   public class AddFreeformItemViewModel : OkCancelDialogViewModel
   {
      private List<KeyValuePair<Brand, string>> _brandDescriptions;
      private string _materialNumber;
      private Brand _selectedBrand;
      private string _otherBrandText;
      private bool _isOtherBrandSelected;
      private bool _showBrandSelection;
      private List<Brand> _excludeBrandsFromSelection;
      private int _quantity;

      private SimpleCommand _increaseQuantityCommand;
      private SimpleCommand _decreaseQuantityCommand;

      public List<KeyValuePair<Brand, string>> BrandDescriptions
      {
         // Built from BrandToDescription on first read and then cached, so later reads keep the
         // first snapshot of brands and descriptions.
         get { return _brandDescriptions ?? (_brandDescriptions = new List<KeyValuePair<Brand, string>>(BrandToDescription)); }
      }

      public KeyValuePair<Brand, string> SelectedBrandPair
      {
         get
         {
            // With no matching key, FirstOrDefault yields a default pair whose description is
            // null.
            return BrandDescriptions.FirstOrDefault(x => x.Key == SelectedBrand);
         }
         set
         {
            SelectedBrand = value.Key;
         }
      }

      public string OrderNumberHeader
      {
         get { return ClientLocalizableResources.Resource.AddAdditionalItem; }
      }

      public string OrderNumberText
      {
         get
         {
            // The label comes from the selected brand's configured order number. Brand.Other, when
            // not configured, uses the generic part-number label. Any other unmatched brand falls
            // back to the active branding's order number.
            var currentBrand = ClientBranding.Instance.Brands.FirstOrDefault(b => b.Brand == _selectedBrand);
            if (currentBrand != null)
               return currentBrand.OrderNumber;

            if (_selectedBrand == Brand.Other)
               return ClientLocalizableResources.Resource.PartNumber;

            return ClientBranding.Instance.SelectedBrand.OrderNumber;
         }
      }

      public List<Brand> Brands
      {
         get
         {
            var brands = ClientBranding.Instance.Brands.Select(b => b.Brand).ToList();
            if (_excludeBrandsFromSelection.AnyOpt())
            {
               brands = brands.Except(_excludeBrandsFromSelection).ToList();
            }
            // Other is appended after the exclusion step, so it stays in the list even when it
            // appears in the exclusions.
            brands.Add(Brand.Other);
            return brands;
         }
      }

      public Dictionary<Brand, string> BrandToDescription
      {
         get
         {
            return BrandHelper.GetBrandToDescription(Brands);
         }
      }

      public Brand SelectedBrand
      {
         get
         {
            return _selectedBrand;
         }
         set
         {
            if (SetProperty(ref _selectedBrand, value, () => SelectedBrand))
            {
               // The setter stores the raw flag, while the getter also requires
               // IsBrandInfoVisible.
               IsOtherBrandSelected = _selectedBrand == Brand.Other;
               RaisePropertyChanged(() => OrderNumberText);
            }
         }
      }

      public string OtherBrandText
      {
         get { return _otherBrandText; }
         set { SetProperty(ref _otherBrandText, value, () => OtherBrandText); }
      }

      public bool IsBrandInfoVisible
      {
         get
         {
            // The configuration is resolved again on every read, not cached.
            var applicationConfiguration = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>();
            return _showBrandSelection && applicationConfiguration.AppIdentity.PrivateLabel.IsMcApp();
         }
      }

      public bool IsOtherBrandSelected
      {
         // When brand info is hidden this reads false, so CanOk never demands OtherBrandText in
         // that case.
         get { return _isOtherBrandSelected && IsBrandInfoVisible; }
         set { SetProperty(ref _isOtherBrandSelected, value, () => IsOtherBrandSelected); }
      }

      public string MaterialNumber
      {
         get
         {
            return _materialNumber;
         }
         set
         {
            if (_materialNumber == value)
               return;
            _materialNumber = value;
            RaisePropertyChanged(() => MaterialNumber);
         }
      }

      public int Quantity
      {
         get
         {
            return _quantity;
         }
         set
         {
            SetProperty(ref _quantity, value, () => Quantity);
            // Both commands depend on Quantity, so both are refreshed. The null-conditional skips
            // commands that no binding has created yet.
            _increaseQuantityCommand?.RaiseCanExecuteChanged();
            _decreaseQuantityCommand?.RaiseCanExecuteChanged();
         }
      }

      public bool IsQuantityVisible { get; }

      public SimpleCommand IncreaseQuantity
      {
         // Created lazily on first access and reused afterwards.
         get { return _increaseQuantityCommand ?? (_increaseQuantityCommand = new SimpleCommand(IncreaseQuantityByOne, CanIncreaseQuantity)); }
      }
      public SimpleCommand DecreaseQuantity
      {
         get { return _decreaseQuantityCommand ?? (_decreaseQuantityCommand = new SimpleCommand(DecreaseQuantityByOne, CanDecreaseQuantity)); }
      }

      public AddFreeformItemViewModel(Brand brand, bool showBrandSelection = true, List<Brand> excludeBrandsFromSelection = null, bool showQuantity = false)
      {
         _showBrandSelection = showBrandSelection;
         _selectedBrand = brand;
         _isOtherBrandSelected = brand == Brand.Other;
         _excludeBrandsFromSelection = excludeBrandsFromSelection;
         IsQuantityVisible = showQuantity;
         _quantity = 1;

         if (_showBrandSelection)
         {           
            // Brands always ends with Other, so First() below has an element. For example,
            // excluding the only configured brand selects Other.
            if (_excludeBrandsFromSelection?.Count > 0 && _excludeBrandsFromSelection.Contains(_selectedBrand))
            {
               // This writes the field directly, so no change notification fires during
               // construction.
               _selectedBrand = Brands.First();
            }
         }
      }

      public override bool CanOk(object param)
      {
         // A material number of "   " or a quantity of 0 makes this false.
         var materialNumberOkay = !MaterialNumber.IsNullOrEmptyOrWhiteSpace() && Quantity > 0;
         if (!IsOtherBrandSelected)
            return materialNumberOkay;
         return materialNumberOkay && !OtherBrandText.IsNullOrEmptyOrWhiteSpace();
      }

      private void IncreaseQuantityByOne(object obj)
      {
         Quantity += 1;
         _decreaseQuantityCommand?.RaiseCanExecuteChanged();
      }
      private bool CanIncreaseQuantity(object obj)
      {
         // Together with CanDecreaseQuantity, this keeps the stepper within 1 to 9999. Assigning
         // Quantity directly is not clamped to that range.
         return Quantity < 9999;
      }
      private void DecreaseQuantityByOne(object obj)
      {
         Quantity -= 1;
         _increaseQuantityCommand?.RaiseCanExecuteChanged();
      }
      private bool CanDecreaseQuantity(object obj)
      {
         return Quantity > 1;
      }
   }
}
