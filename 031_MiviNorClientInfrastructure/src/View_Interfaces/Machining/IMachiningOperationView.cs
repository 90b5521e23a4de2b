namespace MiviNor.Client.Infrastructure.View_Interfaces.Machining
{
    public interface IMachiningOperationView : System.Waf.Applications.IView
    {
    }
}
