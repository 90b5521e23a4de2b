namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    using MiviNor.Enumerations.Constants;
    using MiviNor.DataContractsInterface.eCommerce;
    using MiviNor.Client.Infrastructure.Managers;

    /// <summary>
    /// The ViewModel that represents a CustomerSearchFieldViewModel.
    /// </summary>
    public class CustomerSearchFieldViewModel : NotifyObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerSearchFieldViewModel" /> class.
        /// </summary>
        /// <param name="fieldType">The FieldType for the Field.</param>
        /// <param name="option">The Customer Field Option.</param>
        public CustomerSearchFieldViewModel(CustomerSearchFieldName fieldType, IFieldOption option) :
                this(fieldType, (option != null) ? option.Code : string.Empty, (option != null) ? option.Value : string.Empty, true)
        {
            // Only this constructor sets Option. A null option gives an empty Code and Value, and
            // the field still counts as valid.
            FieldType = fieldType;
            Option = option;
            Code = (option != null) ? option.Code : string.Empty;
            Value = (option != null) ? option.Value : string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerSearchFieldViewModel" /> class.
        /// </summary>
        /// <param name="fieldType">The FieldType for the Field.</param>
        /// <param name="code">The Code.</param>
        /// <param name="value">The Value.</param>
        /// <param name="isValidField">Indicates whether if field is a valid field.</param>
        public CustomerSearchFieldViewModel(CustomerSearchFieldName fieldType, string code, string value, bool isValidField)
        {
            // This constructor leaves Option null, so only Code and Value identify the chosen
            // entry.
            FieldType = fieldType;
            Code = code;
            Value = value;
            IsValidField = isValidField;
        }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets the type of the field.
        /// </summary>
        public CustomerSearchFieldName FieldType { get; private set; }

        /// <summary>
        /// Gets the option.
        /// </summary>
        public IFieldOption Option { get; private set; }

        /// <summary>
        /// Is the field a valid one (valid if we found it in the remote server)
        /// </summary>
        public bool IsValidField { get; private set; }            

        /// <summary>
        /// Lists and text boxes that display the object show its Value text. This can be null when
        /// the second constructor is given a null value.
        /// </summary>
        public override string ToString()
        {
            return this.Value;
        }
    }
}
