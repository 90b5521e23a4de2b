/*
 * Code-behind for the order details view, holding only the constructor that loads its markup.
 */
using System.Diagnostics.CodeAnalysis;

namespace MiviNor.Client.UI.Views.Order
{
    /// <summary>
    /// Interaction logic for OrderDetailsView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class OrderDetailsView
    {
        public OrderDetailsView()
        {
            // Without this call the view would show no content.
            InitializeComponent();
        }
    }
}
