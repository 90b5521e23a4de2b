using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.View_Models.Search
{
    /// <summary>
    /// A tile of the catalog chooser. Selecting it runs SelectCommand, which by default marks the
    /// tile selected and raises OnItemSelected with its brand.
    /// </summary>
    public abstract class CatalogItemViewModel : NotifyObject
    {
        private bool _isAvailable;
        private bool _isSelected;

        public event Action<Brand> OnItemSelected;

        protected CatalogItemViewModel(IImageCacheService cacheService, string title, string imageName, ICommand selectCommand, bool isAvailable)
        {
            ImageCacheService = cacheService;
            Title = title;
            ImageName = imageName;
            SelectCommand = selectCommand ?? new SimpleCommand(HandleItemSelected);
            _isAvailable = isAvailable;
        }

        protected IImageCacheService ImageCacheService { get; }

        public string Title { get; protected set; }

        public string ImageName { get; protected set; }

        public ICommand SelectCommand { get; }

        /// <summary>The tile's logo, looked up by ImageName; null when there is none.</summary>
        public virtual ImageSource BrandLogo
        {
            get
            {
                var uri = string.IsNullOrEmpty(ImageName) ? null : ImageCacheService?.GetImageUriFromApplicationResources(ImageName);
                return uri == null ? null : new BitmapImage(uri);
            }
        }

        public bool HasNoImage => BrandLogo == null;

        /// <summary>Brand.None for tiles that stand for no brand.</summary>
        public Brand Brand { get; protected set; }

        public bool IsAvailable
        {
            get { return _isAvailable; }
            set { SetProperty(ref _isAvailable, value, nameof(IsAvailable)); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value, nameof(IsSelected)); }
        }

        protected virtual void HandleItemSelected(object obj)
        {
            IsSelected = true;
            OnItemSelected?.Invoke(Brand);
        }
    }
}
