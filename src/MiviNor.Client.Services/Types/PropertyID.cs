/*
 * Wraps an ITypedProperty as an IPropertyID. Name, column name, callout and key are read from the
 * wrapped object on every access, so they reflect its current values. Its PropertyType is
 * converted into the coarser PropertyValue.Type set.
 */
using MiviNor.Client.ServicesInterface.Types;
using MiviNor.Common.DrateDex.Property;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Oav;

namespace MiviNor.Client.Services.Types
{
    public class PropertyID : IPropertyID
    {
        private ITypedProperty _typedProperty;

        public string PropertyColumnName
        {
            get { return _typedProperty.ColumnName; }
        }

        public string PropertyName
        {
            get { return _typedProperty.Name; }
        }

        public int DbKey
        {
            get { return (int)_typedProperty.PropertyId; }
        }

        public string CallOut
        {
            get { return _typedProperty.Callout; }
        }

        /// <summary>
        /// Integer and Boolean both map to Int, Decimal to Double and DateTime to DateTime; every
        /// other property type keeps the initial String.
        /// </summary>
        public PropertyValue.Type PropertyType
        {
            get
            {
                PropertyValue.Type type = PropertyValue.Type.String;
                switch (_typedProperty.PropertyType)
                {
                    case MiviNor.Enumerations.Oav.PropertyType.Integer:
                    case MiviNor.Enumerations.Oav.PropertyType.Boolean:
                    {
                        type = PropertyValue.Type.Int;
                        break;
                    }
                    case MiviNor.Enumerations.Oav.PropertyType.Decimal:
                    {
                        type = PropertyValue.Type.Double;
                        break;
                    }
                    case MiviNor.Enumerations.Oav.PropertyType.DateTime:
                    {
                        type = PropertyValue.Type.DateTime;
                        break;
                    }
                }
                return type;
            }
        }

        /// <summary>
        /// The argument is not checked, so passing null makes each getter throw
        /// NullReferenceException when it is read.
        /// </summary>
        public PropertyID(ITypedProperty ITypedProperty)
        {
            _typedProperty = ITypedProperty;
        }
    }
}
