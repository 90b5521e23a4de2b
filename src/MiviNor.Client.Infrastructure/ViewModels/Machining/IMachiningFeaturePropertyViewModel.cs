using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.DataContractsInterface.MachiningFeature;
using System.ComponentModel;
using System.Windows;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// Wraps one machining feature property for display and editing. Covariant in T, so a view
    /// model of a more specific property can be used as
    /// IMachiningFeaturePropertyViewModel&lt;IMachiningFeatureProperty&gt;.
    /// </summary>
    public interface IMachiningFeaturePropertyViewModel<out T> : INotifyPropertyChanged where T:IMachiningFeatureProperty
    {
        /// <summary>
        /// Gets the caption of the property.
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// Gets the code of the property.
        /// </summary>
        string Code { get; }

        /// <summary>
        /// Gets the description of the property.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the error message of this property.
        /// </summary>
        string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets whether the property is mandatory.
        /// </summary>
        bool IsMandatory { get;}
       
        /// <summary>
        /// Gets or sets whether the property is selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets the property of the property view model.
        /// </summary>
        T Property { get; }

        /// <summary>
        /// Gets whether the error message is set (not empty or null).
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Gets whether there is an image for this property
        /// </summary>
        bool HasImage { get; }

        /// <summary>
        /// Gets the unique identifier of the image assigned to this instance
        /// </summary>
        /// <remarks>This value may be 0, as not all properties have or need images</remarks>
        int ImageId { get; }

        /// <summary>
        /// Gets or sets whether the property was modified by the user.
        /// </summary>
        bool IsUsed { get; set; }

        /// <summary>
        /// Gets or sets the unit of this property.
        /// </summary>
        string Unit { get; set; }

        /// <summary>
        /// Gets the current value of this instance as a string value. This method is used for example by the statistics to get the value for group by or get the maximum width.
        /// </summary>
        /// <returns>the value as string</returns>
        string GetStringValue();
    }
}
