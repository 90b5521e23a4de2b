/*
 * A placeholder feature-page property that only stores its values: every property here is a plain
 * auto-property, so changing one raises no change notification. `StartEditing` does nothing.
 * `EditingStarted` fires only when a caller invokes `OnEditingStarted` directly.
 */
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.MobilePresenters.Models;
using System;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class FeaturePagePropertyStub : NotifyPropertyChangedBase, IInternalFeaturePagePropertyBase, IFeaturePagePropertyBase, IFeaturePagePropertyWithUnits
    {
        public string Title { get; set; }
        public bool IsValid { get; set; }
        public bool ShowIsValid { get; set; }
        public bool IsVisible { get; set; }

        public void StartEditing()
        {

        }

        public event Action<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> EditingStarted;
        /// <summary>
        /// The handler is copied into a local before the null check, so a subscriber that detaches
        /// between the check and the call cannot cause a null invocation.
        /// </summary>
        public virtual void OnEditingStarted(IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty> obj)
        {
            var handler = EditingStarted;
            if (handler != null)
                handler.Invoke(obj);
        }

        public IMachiningFeatureProperty DalProperty { get; set; }
        /// <summary>
        /// Only code inside this class can set this, and nothing here assigns it, so it reads 0.
        /// </summary>
        public int PropertyId { get; private set; }
        public string Unit { get; set; }
    }
}
