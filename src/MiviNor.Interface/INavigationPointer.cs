/*
 * Combines a history page, property-change notification and data pointer, adding its navigation
 * history and a way to point at itself.
 */
using System.ComponentModel;

namespace MiviNor.Interface
{
    public interface INavigationPointer : IHistoryPage, INotifyPropertyChanged, IDataPointer
    {
        IHistory<IHistoryPage> CurrentNavigationHistory { get; }
        void SetPointerToSelf();
        bool IsPointerNewPage { get; }
    }
}
