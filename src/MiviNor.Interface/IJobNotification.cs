/*
 * Extends data-change notification with callbacks for a changed current tool assembly and for
 * changed job or job-collection pointers.
 */
namespace MiviNor.Interface
{
    public interface IJobNotification : IDataChangeNotification
    {
        void CurrentAssemblyChangedNotification(IToolAssembly toolAssembly);
        void JobPointerChangedNotification(object pointer);
        void JobCollectionPointerChangeNotification(object pointer);
    }
}
