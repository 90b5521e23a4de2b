/*
 * Navigable handle for industry solutions that raises property-change notifications and can start
 * a search.
 */
using MiviNor.DataContractsInterface.IndustrySolution;
using MiviNor.Enumerations.Enum;
using System.ComponentModel;

namespace MiviNor.Interface.IndustrySolution
{
    public interface IIndustrySolutionHandle : INavigationPointer, IHistoryPage, INotifyPropertyChanged, IDataPointer
    {
        void StartIndustrySolutionSearch();
    }
}
