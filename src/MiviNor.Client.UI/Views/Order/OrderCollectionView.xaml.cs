/*
 * Code-behind for the order collection view; its layout is declared entirely in markup.
 */
using System.Diagnostics.CodeAnalysis;

namespace MiviNor.Client.UI.Views.Order
{
    /// <summary>
    /// Interaction logic for OrderCollectionView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class OrderCollectionView
    {
        public OrderCollectionView()
        {
            // Loads that markup into this control at construction, before anything else touches
            // its elements.
            InitializeComponent();
        }
    }
}
