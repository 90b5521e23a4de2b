using System.ServiceModel;
using System.Windows;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Converters
{
    /// <summary>
    /// Base for helpers that hold one data source object and offer a placeholder through Loading.
    /// TClassType is the deriving helper's own type.
    /// </summary>
    public abstract class AsyncConverterHelperBase<TClassType, TDataType> : DependencyObject
    {
        protected AsyncConverterHelperBase()
        {
        }

        /// <summary>
        /// Data source object whic is used in conversion (IToolJoinData, ToolAssembly, etc.)
        /// </summary>
        public TDataType DataSourceObject { get; set; }

        /// <summary>
        /// Value which is displayed while converted data is loading
        /// </summary>
        public abstract object Loading { get; }

        /// <summary>
        /// Create simple attached dependency property
        /// </summary>
        /// <param name="dataModelProperty">Name of dependency property on data control</param>
        /// <param name="propertyOnControl">Dependency property on UI control</param>
        protected static DependencyProperty CreateAttachedDependencyProperty(string dataModelProperty, DependencyProperty propertyOnControl)
        {
            return default(DependencyProperty);
        }

    }
}
