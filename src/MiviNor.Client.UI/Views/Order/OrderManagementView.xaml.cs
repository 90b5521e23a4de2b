/*
 * Code-behind for the order management view; the class adds no logic beyond loading its markup.
 */
using System.Diagnostics.CodeAnalysis;

namespace MiviNor.Client.UI.Views.Order
{
    /// <summary>
    /// Interaction logic for OrderManagementView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class OrderManagementView
    {
        public OrderManagementView()
        {
            // Creates the elements declared in markup, so it must come before any access to them.
            InitializeComponent();
        }
    }
}
