/*
 * Contract for a popup view model with one editable text field. It exposes a title, label, hint
 * and error text, a placeholder and an autocomplete source for the field, an OK-enabled flag with
 * OK and Cancel commands, and its own wait message and busy flag.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace MiviNor._Partials
{
    public interface IPopupWithTextfieldAndErrorModel : MiviNor._Stubs.IViewModelBase
    {
        string Title { get; }
        string Label { get; }
        string Hint { get; }
        string MobileError { get; }
        string TextField { get; set; }
        string TextFieldPlaceholder { get; set; }
        /// <summary>
        /// This is a function, not a fixed list, so the suggestions are produced each time a caller
        /// invokes it.
        /// </summary>
        System.Func<List<string>> AutocompleteValues { get; set; }
        bool OkButtonEnabled { get; }
        ICommand OkCommand { get; }
        ICommand CancelCommand { get; }

        /// <summary>
        /// Both properties are settable here. This contract extends only the base view model, not
        /// IAsyncEnabledViewModel, where WaitMessage is read-only.
        /// </summary>
        string WaitMessage { get; set; }
        bool IsBusy { get; set; }
    }
}
