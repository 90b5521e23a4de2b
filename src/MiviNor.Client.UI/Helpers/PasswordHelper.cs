/*
 * Attached properties that let a PasswordBox's password take part in data binding and can lock the
 * box against editing. Setting BindPassword subscribes HandlePasswordChanged, which copies each
 * change of Password into BoundPassword, and a new BoundPassword value from a binding is written
 * back into the box. The private UpdatingPassword flag is raised around that copy so the resulting
 * BoundPassword change does not assign Password again. IsReadonly attaches preview handlers that
 * swallow typed text, the Space, Backspace and Delete keys, pasting, drag-copying and the Cut
 * command.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MiviNor.Client.UI.Helpers {
    public static class PasswordHelper {
        /// <summary>
        /// A value that arrives while BindPassword is still false on the element is not pushed into
        /// the box, so BindPassword has to be true before the bound value changes.
        /// </summary>
        public static readonly DependencyProperty BoundPassword = DependencyProperty.RegisterAttached ("BoundPassword",
            typeof (string), typeof (PasswordHelper),
            new PropertyMetadata (string.Empty, OnBoundPasswordChanged));

        public static readonly DependencyProperty BindPassword = DependencyProperty.RegisterAttached ("BindPassword",
            typeof (bool), typeof (PasswordHelper),
            new PropertyMetadata (false, OnBindPasswordChanged));

        /// <summary>
        /// Kept per element as an attached property, so several bound boxes each have their own
        /// guard.
        /// </summary>
        readonly static DependencyProperty __updatingPassword =
            DependencyProperty.RegisterAttached ("UpdatingPassword", typeof (bool),
                typeof (PasswordHelper), new PropertyMetadata (false));

        public static readonly DependencyProperty IsReadonlyProperty =
            DependencyProperty.RegisterAttached ("IsReadonly", typeof (bool),
                typeof (PasswordHelper), new PropertyMetadata (false, OnReadOnlyPropertyChanged));

        static void OnReadOnlyPropertyChanged (DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
            PasswordBox passwordBox = dependencyObject as PasswordBox;
            if ((dependencyObject == null) || (passwordBox == null)) {
                return;
            }

            bool oldEntered = (bool) e.OldValue;
            bool newEntered = (bool) e.NewValue;

            // Handlers are removed for the old value before being added for the new one, so
            // toggling IsReadonly leaves at most one subscription of each.
            if (oldEntered) {
                passwordBox.PreviewTextInput -= PasswordBoxPreviewTextInput;
                passwordBox.PreviewKeyDown -= PasswordBoxPreviewKeyDown;
                DataObject.RemovePastingHandler (passwordBox, Pasting);
                DataObject.RemoveCopyingHandler (passwordBox, NoDragCopy);
                CommandManager.RemovePreviewExecutedHandler (passwordBox, NoCutting);
            }

            if (newEntered) {
                passwordBox.PreviewTextInput += PasswordBoxPreviewTextInput;
                passwordBox.PreviewKeyDown += PasswordBoxPreviewKeyDown;
                DataObject.AddPastingHandler (passwordBox, Pasting);
                DataObject.AddCopyingHandler (passwordBox, NoDragCopy);
                CommandManager.AddPreviewExecutedHandler (passwordBox, NoCutting);
            }
        }

        /// <summary>
        /// Cut arrives as a routed command rather than text input, so it is stopped here in the
        /// preview phase.
        /// </summary>
        static void NoCutting (object sender, ExecutedRoutedEventArgs e) {
            if (e.Command == ApplicationCommands.Cut) {
                e.Handled = true;
            }
        }

        static void NoDragCopy (object sender, DataObjectCopyingEventArgs e) {
            // Only drag-and-drop copies are cancelled; other copy operations are left alone.
            if (e.IsDragDrop) {
                e.CancelCommand ();
            }
        }

        static void Pasting (object sender, DataObjectPastingEventArgs e) {
            e.CancelCommand ();
        }

        static void PasswordBoxPreviewKeyDown (object sender, KeyEventArgs e) {
            // These keys change the content without going through PreviewTextInput, so they are
            // blocked at key-down instead.
            if ((e.Key == Key.Space) || (e.Key == Key.Back) || (e.Key == Key.Delete)) {
                e.Handled = true;
            }
        }

        static void PasswordBoxPreviewTextInput (object sender, TextCompositionEventArgs e) {
            e.Handled = true;
        }

        static void OnBoundPasswordChanged (DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs) {
            PasswordBox passwordBox = dependencyObject as PasswordBox;

            if ((dependencyObject == null) || !GetBindPassword (dependencyObject)) {
                return;
            }

            if (passwordBox != null) {
                // The handler is detached while Password is assigned so the PasswordChanged raised
                // by that assignment does not write the same value straight back into
                // BoundPassword; it is reattached afterwards.
                passwordBox.PasswordChanged -= HandlePasswordChanged;
            }

            string newPassword = (string) eventArgs.NewValue;

            // Skipped when the change came from HandlePasswordChanged, because the box already
            // holds that value.
            if (!GetUpdatingPassword (passwordBox) && passwordBox != null) {
                passwordBox.Password = newPassword;
            }

            if (passwordBox != null)
                passwordBox.PasswordChanged += HandlePasswordChanged;
        }

        static void OnBindPasswordChanged (DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs) {
            PasswordBox passwordBox = dependencyObject as PasswordBox;

            if (passwordBox == null) {
                return;
            }

            bool oldBindPassword = (bool) eventArgs.OldValue;
            bool newBindPassword = (bool) eventArgs.NewValue;

            // Mirrors the IsReadonly toggle: unsubscribing on the old value and subscribing on the
            // new keeps a single PasswordChanged subscription.
            if (oldBindPassword) {
                passwordBox.PasswordChanged -= HandlePasswordChanged;
            }

            if (newBindPassword) {
                passwordBox.PasswordChanged += HandlePasswordChanged;
            }
        }

        static void HandlePasswordChanged (object sender, RoutedEventArgs eventArgs) {
            PasswordBox passwordBox = sender as PasswordBox;

            // The flag brackets SetBoundPassword because OnBoundPasswordChanged runs inside that
            // call and must see it set to leave Password untouched.
            SetUpdatingPassword (passwordBox, true);
            if (passwordBox != null)
                SetBoundPassword (passwordBox, passwordBox.Password);
            SetUpdatingPassword (passwordBox, false);
        }

        public static void SetBindPassword (DependencyObject dependencyObject, bool value) {
            dependencyObject.SetValue (BindPassword, value);
        }

        public static bool GetBindPassword (DependencyObject dependencyObject) {
            return (bool) dependencyObject.GetValue (BindPassword);
        }

        public static void SetIsReadonly(DependencyObject element, bool value)
        {
            element.SetValue(IsReadonlyProperty, value);
        }

        public static bool GetIsReadonly(DependencyObject element)
        {
            return (bool)element.GetValue(IsReadonlyProperty);
        }

        public static string GetBoundPassword (DependencyObject dependencyObject) {
            return (string) dependencyObject.GetValue (BoundPassword);
        }

        public static void SetBoundPassword (DependencyObject dependencyObject, string value) {
            dependencyObject.SetValue (BoundPassword, value);
        }

        static bool GetUpdatingPassword (DependencyObject dependencyObject) {
            return (bool) dependencyObject.GetValue (__updatingPassword);
        }

        static void SetUpdatingPassword (DependencyObject dependencyObject, bool value) {
            dependencyObject.SetValue (__updatingPassword, value);
        }
    }
}
