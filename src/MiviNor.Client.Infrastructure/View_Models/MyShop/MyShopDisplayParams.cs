namespace MiviNor.Client.Infrastructure.View_Models.MyShop
{
    /// <summary>
    /// Carries the My Shop pane to show and, for the tools and workholdings panes, the assembly to
    /// select (0 selects none).
    /// </summary>
    public class MyShopDisplayParams
    {
        public MyShopDetailsPane Pane { get; private set; }

        public long SelectedAssemblyId { get; private set; }

        public MyShopDisplayParams(MyShopDetailsPane pane, long selectedAssemblyId = 0)
        {
            Pane = pane;
            SelectedAssemblyId = selectedAssemblyId;
        }
    }
}
