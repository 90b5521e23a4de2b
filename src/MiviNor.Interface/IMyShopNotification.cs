/*
 * Adds to data-change notification a callback for a changed My Shop pointer.
 */
namespace MiviNor.Interface
{
    public interface IMyShopNotification : IDataChangeNotification
    {   
        void MyShopPointerChangedNotification(object pointer);
    }
}
