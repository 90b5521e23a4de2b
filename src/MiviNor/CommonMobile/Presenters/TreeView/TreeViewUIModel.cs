/*
 * Mirrors the loading and error state of another model so a view can bind to it, and carries the
 * task that yields the calculated tree model.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
    /// <summary>
    /// Creates block above tree items
    /// </summary>
    public class TreeViewUIModel : ModelBase, IDisposable
    {
        private ModelBase _modelBase;
        
        public TreeViewUIModel(ModelBase modelBase)
        {
            _modelBase = modelBase;
            // Only the exception message is copied at construction; the loading message and task
            // are picked up on the source's first property change.
            if (_modelBase != null)
            {
                _modelBase.PropertyChanged += ModelBaseOnPropertyChanged;
                ExceptionMessage = _modelBase.ExceptionMessage;
            }
        }

        private void ModelBaseOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any property change copies all three values, whichever property was named.
            ExceptionMessage = _modelBase.ExceptionMessage;
            LoadingMessage = _modelBase.LoadingMessage;
            LoadingTask = _modelBase.LoadingTask;
        }

        public Task<ITreeViewCalculatedModel> CalculatedModel { get; internal set; }

        public void Dispose()
        {
            // Unsubscribes and drops the source; a second call does nothing.
            if (_modelBase != null)
            {
                _modelBase.PropertyChanged -= ModelBaseOnPropertyChanged;
                _modelBase = null;
            }
        }
    }
}
