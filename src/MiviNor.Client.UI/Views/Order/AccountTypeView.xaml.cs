/*
 * Code-behind for the account type view; all of its content comes from markup.
 */
using System.Diagnostics.CodeAnalysis;

namespace MiviNor.Client.UI.Views.Order
{
    /// <summary>
    /// Interaction logic for AccountTypeView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class AccountTypeView
    {
        public AccountTypeView()
        {
            // Builds the element tree from the markup; fields for named elements stay null until
            // this runs.
            InitializeComponent();
        }
    }
}
