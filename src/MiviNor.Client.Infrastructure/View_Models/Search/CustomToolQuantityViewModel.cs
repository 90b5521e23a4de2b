/*
 * Holds one quantity row, keeping its per-unit price, extended price and lead time as display
 * strings and raising change notifications through SetProperty. Changing Quantity after
 * construction blanks the other three values to "-". The constructor writes the fields directly,
 * so the initial figures stay shown. Removal is reported through the OnDelete event, and the owner
 * decides through CanDelete whether removal is allowed.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using System.Linq.Expressions;

namespace MiviNor.Client.Infrastructure.View_Models.Search
{
    public class CustomToolQuantityViewModel : NotifyObject
    {
        private int _quantity;
        private string _perPrice;
        private string _extendedPrice;
        private string _leadTime;
        private SimpleCommand _removeQuantityCommand;

        public event OnDeleteHandler OnDelete;
        public event CanDeleteHandler CanDelete;
        public int Quantity
        {
            get { return _quantity; }
            set
            {
                // When SetProperty reports the update, the old figures no longer match the new
                // quantity, so they show "-" until the caller assigns new ones; e.g. changing 10
                // to 25 clears all three.
                if (SetProperty(ref _quantity, value, () => Quantity))
                {
                    PerPrice = "-";
                    ExtendedPrice = "-";
                    LeadTime = "-";
                }
            }
        }

        public string PerPrice
        {
            get { return _perPrice; }
            set { SetProperty(ref _perPrice, value, () => PerPrice); }
        }

        public string ExtendedPrice
        {
            get { return _extendedPrice; }
            set { SetProperty(ref _extendedPrice, value, () => ExtendedPrice); }
        }

        public string LeadTime
        {
            get { return _leadTime; }
            set { SetProperty(ref _leadTime, value, () => LeadTime); }
        }

        public SimpleCommand RemoveQuantityCommand
        {
            get
            {
                // Built on first read and reused afterwards, so every binding shares one command
                // instance.
                return _removeQuantityCommand ?? (_removeQuantityCommand = new SimpleCommand(OnRemoveQuantity, CanRemoveQuantity));
            }
        }

        public CustomToolQuantityViewModel(int quantity, string perPrice, string extendedPrice, string leadTime)
        {
            _quantity = quantity;
            _perPrice = perPrice;
            _extendedPrice = extendedPrice;
            _leadTime = leadTime;

        }

        private void OnRemoveQuantity(object obj)
        {
            OnDelete?.Invoke(this);
        }

        private bool CanRemoveQuantity(object obj)
        {
            // With no CanDelete subscriber removal is disabled; with several, the multicast call
            // returns only the last handler's result.
            return CanDelete != null && CanDelete(this);
        }
    }
}
