/*
 * A bindable entry for one shopping-cart mode with a title and an active flag that raises change
 * notices.
 */
using MiviNor.MobilePresenters.Models;
using MiviNor.Enumerations.Constants;

namespace MiviNor.MobilePresenters.Presenters.ECommerce
{
    public class ShoppingCartModeItem : NotifyPropertyChangedBase
    {
        public ShoppingCartMode Mode { get; set; }

        public string Title { get; set; }

        private bool _isActive;

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // Unchanged values raise nothing; a real change notifies both IsActive and Image
                // so bindings re-read the image.
                if (_isActive == value)
                {
                    return;
                }
                _isActive = value;
                OnPropertyChanged("IsActive");
                OnPropertyChanged("Image");
            }
        }
        public string Image
        {
            // The same image path is returned whatever IsActive is.
            get { return "/Icons/FromDesktop/shoppingcart.png"; }
        }

        public ShoppingCartModeItem()
        {
            
        }

        public ShoppingCartModeItem(ShoppingCartMode mode, string title)
        {
            Mode = mode;
            Title = title;
        }
    }
}
