/*
 * Base view model for one row of a hierarchical assembly tree: each node keeps its child nodes in
 * Items, exposes the same collection through Children, and reports its depth through Level. Most
 * members are virtual defaults that subclasses override for their own item kind, such as
 * read-only, in the publisher catalog, not replaceable and no manufacturer. Brand logos and source
 * brand thumbnails are built on every read from services fetched through
 * ApplicationObjectsProvider. Tool replacement goes through ReplaceToolCommand, which may show a
 * warning about other obsolete connections and then runs the overridable ReplaceToolItem as a
 * separate task.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using Common = MiviNor.Common;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    public abstract class AssemblyNodeViewModel : KeyValueModel, IExpandableKeyValueModel, ISupportsShoppingCartActions, IHierarchyLevel, MiviNor.Interface.IExpandable
    {
        #region Fields

        /// <summary>
        /// Backing field for the lazily created ReplaceToolCommand; it is protected, so a subclass
        /// can assign its own command before the getter first runs.
        /// </summary>
        protected ICommand _replaceToolCommand; 

        #endregion

        #region Ctor.

        /// <summary>
        /// Every node starts with an empty child collection and with the shopping cart and
        /// selection checkbox shown; TargetType can only be set here.
        /// </summary>
        protected AssemblyNodeViewModel(ItemOriginType targetType)
        {
            Items = new ObservableCollection<AssemblyNodeViewModel>();
            IsShoppingCartVisible = true;
            IsSelectCheckboxVisible = true;
            TargetType = targetType;
        }

        protected AssemblyNodeViewModel(ItemOriginType targetType, Brand brand)
            : this(targetType)
        {
            Brand = brand;
        }
        #endregion
        
        #region Properties
        public ObservableCollection<AssemblyNodeViewModel> Items { get; set; }

        public bool IsShoppingCartVisible { get; set; }

        /// <summary>
        /// Returns the Items instance itself, so a tree control bound to Children sees items added
        /// to or removed from Items.
        /// </summary>
        public object Children { get { return Items; } }

        public virtual int Level
        {
            get
            {
                // The base node sits at depth 0; nested node types override this to report their
                // own depth.
                return 0;
            }
        }

        public virtual string Manufacturer { get { return String.Empty; } }

        public virtual string CreatedBy { get { return null; } }

        public virtual string ModifiedBy { get { return null; } }

        public virtual DateTime? ModifiedDate { get { return null; } }

        public Brand? Brand { get; set; }

        public string SourceBrandImageName { get; set; }

        public List<Brand> Brands { get; set; }

        public ICommand ShoppingCartCommand { set; get; }

        public string ShoppingCartToolTip { get; set; }

        #endregion

        #region IExpandableKeyValueModel Implementation

        public virtual bool IsExpanded { get; set; }

        public virtual ImageSource BrandImageUrl
        {
            get
            {
                // No logo for a null brand or for the two MiviNor brands. Any other brand's logo
                // is looked up in the brand catalog on every read.
                if (Brand != null && Brand != Enumerations.Enum.Brand.MiviNor && Brand != Enumerations.Enum.Brand.MiviNorFusion)
                {
                    IBrandCatalogActions brandCatalogActions = ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>();
                    // The null check above lets the nullable Brand be cast to its plain enum value
                    // here.
                    return brandCatalogActions.ImageResources.GetLogo((Enumerations.Enum.Brand)Brand);
                }

                return null;
            }
        }

        public virtual ImageSource SourceBrandImageUrl
        {
            get
            {
                if (SourceBrandImageName != null)
                {
                    // Synchronous cache lookup for the thumbnail; a cache miss gives a null Uri
                    // and therefore no image, and a new BitmapImage is created on every read.
                    Uri uri = ApplicationObjectsProvider.Instance.Get<IImageCacheService>().FindSynchronous(SourceBrandImageName, ImageType.Thumbnail);
                    if (uri != null)
                        return new System.Windows.Media.Imaging.BitmapImage(uri);
                }

                return null;
            }
        }


        public virtual BrandedImageName ImageNameByBrand
        {
            get
            {
                // A null Brand becomes the enum's default value here rather than staying null.
                return new BrandedImageName() {Brand = Brand.GetValueOrDefault(), ImageName = ImageName};
            }
        }
        #endregion

        public virtual string BrandDescription
        {
            get { return Manufacturer; }
        }

        public virtual ItemOriginType TargetType { get; private set; }

        public virtual ICommand PressedCommand { get; set; }

        public virtual bool IsReadOnly
        {
            get { return true; }
        }

        public virtual bool ShowEditableCellColumnBorder 
        {
            // Because the base IsItemInPublisherCatalog returns true, the base node shows no
            // border; only subclasses that report an item outside the catalog get the
            // editable-cell border.
            get { return !IsItemInPublisherCatalog; }
        }

        public virtual string CustomerPartNumber { get; set; }

        public virtual bool IsPartNumberReadOnly { get; set; }

        public virtual bool IsItemInPublisherCatalog 
        {
            get { return true; }
        }

        public Uri StatusImageSource
        {
            get
            {
                return new System.Uri(string.Format("pack://application:8/MiviNorClientImageResources;component/{0}", "MessageWarning.png"));
            }
        }

        public Uri ToolLibraryImageSource
        {
            get
            {
                return new System.Uri(string.Format("pack://application:8/MiviNorClientImageResources;component/{0}", "MyTools_Small.png"));
            }
        }

        public virtual Uri ItemImage
        {
            get { return null; }
        }

        public virtual bool IsStatusVisible { get; set; }

        public virtual string ItemStatusTooltip { get; set; }

        public virtual string ItemStatusMessage { get; set; }

        public virtual string ToolLibraryToolTip { get; set; }

        public virtual bool IsToolLibraryVisible { get; set; }

        public ICommand ReplaceToolCommand
        {
            // Created on first read and cached in _replaceToolCommand, so every binding gets the
            // same instance.
            get { return _replaceToolCommand ?? (_replaceToolCommand = new SimpleCommand(ReplaceToolItemAsync)); }
        }

        public virtual bool CanReplaceItem
        {
            get { return false; }
        }

        public virtual bool DrivesFeedAndSpeed
        {
            get { return false; }
        }

        public void ReplaceToolItemAsync(object obj)
        {
            // The warning's result is not checked, so the replacement below is started after it in
            // every case.
            if (ConnectedToOtherObsoleteItems())
            {
                NotificationWindowViewModel.ShowModal(Common.ClientLocalizableResources.Resource.Warning, Common.ClientLocalizableResources.Resource.MultiObsoleteToolConnection);
            }

            // Started with Task.Factory.StartNew and not awaited, so the command returns before
            // the replacement finishes.
            Task.Factory.StartNew(() =>
                                      {
                                          ReplaceToolItem();
                                      });
        }

        /// <summary>
        /// Empty in the base class; subclasses that can replace their item override it.
        /// </summary>
        protected virtual void ReplaceToolItem()
        {
        }

        #region INotifyOnUIKeyValueModel Implementation

        /// <summary>
        /// Initialised with an empty handler, so the event can be raised without a null check.
        /// </summary>
        public virtual event EventHandler OnRowExpandStateChanged = (a, b) => { };

        #endregion

        #region IExpandableKeyValueModel implementation
        /// <summary>
        /// No-op in the base class; expandable subclasses override it.
        /// </summary>
        public virtual void UpdateExpandState(bool value)
        {
        }
        #endregion

        protected virtual bool ConnectedToOtherObsoleteItems()
        {
            // Base nodes report no other obsolete connections, so no warning is shown unless a
            // subclass overrides this.
            return false;
        }
    }
}
