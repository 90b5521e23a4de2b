/*
 * Error viewer contract that is handed the dependency object it works with.
 */
using System.Windows;

namespace MiviNor.Client.Infrastructure.View_Interfaces
{
    public interface IErrorViewer
    {
        void SetElement(DependencyObject dependencyObject);
    }
}
