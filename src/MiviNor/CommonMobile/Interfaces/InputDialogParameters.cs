/*
 * Describes a text input dialog: its texts, an optional autocomplete source and a validator. Also
 * defines the result type that a validator returns.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.CommonMobile.Interfaces
{
    public class InputDialogParameters
    {
        public InputDialogParameters(string windowTitle, string fieldTitle = "", string initialValue = "", string placeholder = "")
        {
            this.WindowTitle = windowTitle;
            this.FieldTitle = fieldTitle;
            this.InitialValue = initialValue;
            this.Placeholder = placeholder;

            // By default any input is accepted; callers replace the validator to add their own
            // rules.
            this.Validator = (input) => InputDialogValidationResult.Valid;
        }
        public string WindowTitle { get; set; }
        
        public string FieldTitle { get; set; }

        public string InitialValue { get; set; }
        
        public string Placeholder { get; set; }

        public Func<List<string>> AutocompleteValues { get; set; }

        public InputDialogValidator Validator { get; set; }

    }

    public class InputDialogValidationResult
    {
        public bool IsValid { get; private set; }
        public string ErrorMessage { get; private set; }

        public InputDialogValidationResult(bool isValid, string errorMessage)
        {
            IsValid = isValid;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// A new instance is created on each access rather than one being shared.
        /// </summary>
        public static InputDialogValidationResult Valid
        {
            get
            {
                return new InputDialogValidationResult(true, null);
            }
        }

        /// <summary>
        /// The message is what the popup wrapper shows as MobileError.
        /// </summary>
        public static InputDialogValidationResult Invalid(string error)
        {
            return new InputDialogValidationResult(false, error);
        }
    }
}
