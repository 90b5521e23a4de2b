/*
 * Shows a text input popup and returns the entered text asynchronously.
 * InputDialogUsingPopupWithTextfield wraps the caller's parameters in a bindable model and asks
 * the workflow aggregator to display it on the UI thread. It then awaits the model's completion
 * source, which OK with a valid value sets to true and Cancel sets to false. Each edit revalidates
 * the text, updating the error message and whether OK is enabled.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviNor._Partials;
using MiviNor._Stubs;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Client.Infrastructure.Commands;
using System.ComponentModel;
using System;
using System.Runtime.CompilerServices;

namespace MiviNor.CommonMobile.Interfaces
{
    public class InputDialogParametersWrapperForPopupWithTextfield : IPopupWithTextfieldAndErrorModel
    {
        private InputDialogParameters _parameters;

        public string Title { get; set; }
        public string Label { get; set; }
        public string Hint { get; set; }

        private string _mobileError;
        public string MobileError
        {
            get { return _mobileError; }
            set
            {
                _mobileError = value;
                OnPropertyChanged();
            }
        }

        private string _textField;
        public string TextField
        {
            get { return _textField; }
            set
            {
                _textField = value;

                // Validation runs before the change notification, so the error and button-state
                // notifications are raised before the TextField one.
                Validate();

                OnPropertyChanged();
            }
        }

        private void Validate()
        {
            MobileError = "";

            // When the constructor sets TextField, _parameters is still null, so the initial value
            // is not validated and the OkCommand cast below, still null at that point, is never
            // reached.
            if (_parameters?.Validator == null)
                return;
            var validationResult = _parameters.Validator(TextField);

            if (validationResult.IsValid)
            {
                OkButtonEnabled = true;
            }
            else
            {
                OkButtonEnabled = false;
                MobileError = validationResult.ErrorMessage;
            }
            ((SimpleCommand)OkCommand).RaiseCanExecuteChanged();
        }

        public string TextFieldPlaceholder { get; set; }

        public Func<List<string>> AutocompleteValues { get; set; }
        private bool _okButtonEnabled;
        public bool OkButtonEnabled
        {
            get { return _okButtonEnabled; }
            set
            {
                _okButtonEnabled = value;
                OnPropertyChanged();
            }
        }
        public System.Windows.Input.ICommand OkCommand { get; set; }
        public System.Windows.Input.ICommand CancelCommand { get; set; }

        public TaskCompletionSource<bool> ClosePopupWindowTaskCompletionSource { get; set; }

        public string WaitMessage { get; set; }
        public bool IsBusy { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public InputDialogParametersWrapperForPopupWithTextfield(InputDialogParameters parameters)
        {
            Title = parameters.WindowTitle;
            Label = parameters.FieldTitle;
            TextField = parameters.InitialValue;
            TextFieldPlaceholder = parameters.Placeholder;
            OkButtonEnabled = true;
            AutocompleteValues = parameters.AutocompleteValues;
            ClosePopupWindowTaskCompletionSource = new TaskCompletionSource<bool>();

            CancelCommand = new SimpleCommand(
            x =>
            {
                // TrySetResult ignores any click after the source has already completed.
                ClosePopupWindowTaskCompletionSource.TrySetResult(false);
            });
            OkCommand = new SimpleCommand(
                x =>
                {
                    // If a caller has set Validator to null, OK leaves the popup open.
                    if (_parameters.Validator != null)
                    {
                        // Validates again instead of trusting OkButtonEnabled, and shows the error
                        // if the text is invalid.
                        var result = _parameters.Validator(TextField);
                        if (result.IsValid)
                        {
                            ClosePopupWindowTaskCompletionSource.TrySetResult(true);
                        }
                        else
                        {
                            MobileError = result.ErrorMessage;
                        }
                    }
                },
                x => OkButtonEnabled);

            // Assigned last, so only edits made after construction trigger validation.
            this._parameters = parameters;
        }
    }

    public class InputDialogUsingPopupWithTextfield : IInputDialog
    {
        private readonly IWorkflowAggregator _workflowAggregator;

        public InputDialogUsingPopupWithTextfield(IWorkflowAggregator workflowAggregator)
        {
            _workflowAggregator = workflowAggregator;
        }

        public async Task<string> Show(InputDialogParameters parameters)
        {
            var model = new InputDialogParametersWrapperForPopupWithTextfield(parameters);

            // The display is posted to the UI thread without waiting; the await below resumes when
            // either command completes the source.
            TaskHelper.BeginInvokeOnUIThread(() => _workflowAggregator.ShowPopupWithTextfield(model));

            if (await model.ClosePopupWindowTaskCompletionSource.Task)
            {
                // OK yields the current text and Cancel yields null, which is distinct from an
                // empty entry.
                return model.TextField;
            }
            else
            {
                return null;
            }
        }
    }
}
