/*
 * A WPF combobox whose items implement ISelectable, so that picking an entry sets or toggles that
 * item's IsSelected flag instead of keeping an ordinary selection. OnApplyTemplate caches template
 * parts (the editable text box, the drop-down shadow chrome and the items presenter), and the
 * public caret, text and popup-sizing helpers rely on them, so those helpers need the template to
 * be applied first. When the drop-down opens, the container whose display text matches Text gets
 * hover brushes, and moving the mouse into the list clears them. After a read-only selection, a
 * one-shot LayoutUpdated handler refreshes the Text binding target.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using MiviNor.Interface;

namespace MiviNor.WPFControls.Controls
{
    /// <summary>
    /// Interaction logic for ExtendedCheckCombobox.xaml
    /// </summary>
    public partial class ExtendedCheckCombobox
    {
        /// <summary>
        /// Taken from PART_EditableTextBox in OnApplyTemplate and stays null until then, while the
        /// caret, text and getter helpers read it directly.
        /// </summary>
        private TextBox _editableTextBox;
        

        public static readonly DependencyProperty DisplayIconAndTextProperty =
            DependencyProperty.Register("DisplayIconAndText", typeof(bool), typeof(ExtendedCheckCombobox));

        public bool DisplayIconAndText
        {
            get { return (bool)GetValue(DisplayIconAndTextProperty); }
            set { SetValue(DisplayIconAndTextProperty, value); }
        }

        public static readonly DependencyProperty RefreshToolTipProperty =
            DependencyProperty.Register("RefreshToolTip", typeof(bool), typeof(ExtendedCheckCombobox));

        public bool RefreshToolTip
        {
            get { return (bool)GetValue(RefreshToolTipProperty); }
            set { SetValue(RefreshToolTipProperty, value); }
        }

        public static readonly DependencyProperty ShowMoreProperty = 
            DependencyProperty.Register("ShowMore", typeof (bool), typeof (ExtendedCheckCombobox));

        public bool ShowMore
        {
            get {return (bool)GetValue(ShowMoreProperty);}
            set {SetValue(ShowMoreProperty, value);}
        }

        /// <summary>
        /// Registered as HighlightBorder, which is the name the wrapper below and XAML bindings
        /// use.
        /// </summary>
        public static readonly DependencyProperty HiglightBorderProperty = 
            DependencyProperty.Register("HighlightBorder", typeof(bool), typeof(ExtendedCheckCombobox));

        public bool HighlightBorder
        {
            get { return (bool)GetValue(HiglightBorderProperty); }
            set { SetValue(HiglightBorderProperty, value); }
        }

        /// <summary>
        /// Chooses in OnSelectionChanged between toggling the picked item (several can be on) and
        /// making it the only selected one.
        /// </summary>
        public static readonly DependencyProperty ShowCheckBoxProperty = 
            DependencyProperty.Register("ShowCheckBox", typeof(bool), typeof(ExtendedCheckCombobox));

        public bool ShowCheckBox
        {
            get { return (bool)GetValue(ShowCheckBoxProperty); }
            set { SetValue(ShowCheckBoxProperty, value); }
        }

        public ExtendedCheckCombobox()
        {
            InitializeComponent();
            
            // The handlers are wired only at run time, so the designer runs no brush or tooltip
            // logic.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                DataContextChanged += OnDataContextChanged;
                DropDownOpened += OnDropDownOpened;
            }
        }

        /// <summary>
        /// Taken from the "Shdw" template part; UpdateDropdownLayout sets its Height to fit the
        /// items.
        /// </summary>
        Microsoft.Windows.Themes.SystemDropShadowChrome _dropDownShadowChrome;
        ItemsPresenter _itemsPresenter;

        public void SetTextBoxCaretToLastPosition()
        {
            // Put caret at the end of the textbox
            if (!String.IsNullOrEmpty(_editableTextBox.Text))
            {
                // CaretIndex equal to the length puts the caret after the last character, e.g.
                // "abc" gives index 3.
                _editableTextBox.CaretIndex = _editableTextBox.Text.Length;
            }            
        }

        public void UpdateTextBoxTextWithoutBreakingBinding(string newText)
        {
            // Setting this in XAML (as a part of the combobox template) Breaks existing bindings. So this is a work around.
            try
            {
                // SetCurrentValue changes Text without replacing the binding on TextProperty. Any
                // exception is swallowed, and the finally block still moves the caret.
                _editableTextBox.SetCurrentValue(TextBox.TextProperty, newText);
            }
            catch (Exception)
            {
            }
            finally
            {
                SetTextBoxCaretToLastPosition();
            }
        }
        public string GetEditableTextBoxText()
        {
            return _editableTextBox.Text;
        }

        public void UpdateDropdownLayout()
        {
            // http://stackoverflow.com/questions/2546620/resize-combobox-popup

            _itemsPresenter.Measure(new Size(Double.MaxValue, Double.MaxValue));
            // Measuring with unbounded size makes DesiredSize the full height of all items.
            // Example: items at 40 and MinHeight 60 give 60, and a bottom margin of 5 makes the
            // chrome 65.
            var height = _itemsPresenter.DesiredSize.Height;
            if (height < _dropDownShadowChrome.MinHeight)
                height = _dropDownShadowChrome.MinHeight;
            _dropDownShadowChrome.Height = height + _dropDownShadowChrome.Margin.Bottom;

            // The embedded button is optional; when it is present, its rendered height is added so
            // it fits under the items.
            var button = GetTemplateChild("EmbeddedButton") as Button;
            if (button != null)
            {
                _dropDownShadowChrome.Height += button.ActualHeight;
            }
        }

        private void OnDropDownOpened(object sender, EventArgs e)
        {
            // Containers may not exist yet when the popup opens; in that case the brushes are
            // applied from the generator's StatusChanged event.
            if (ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
            {
                SetSelectedItemBrushes();
            }
            else
            {
                ItemContainerGenerator.StatusChanged += (sender2, eventArgs) =>
                {
                    SetSelectedItemBrushes();
                };
            }                
        }

        /// <summary>
        /// Highlights only the first unselected container whose item is an ISelectableObject with
        /// DisplayText equal to Text, then returns. An empty Text highlights nothing, and the
        /// status check ignores intermediate generator states.
        /// </summary>
        private void SetSelectedItemBrushes()
        {
            if (ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
                return;

            foreach (var item in Items)
            {
                var comboBoxItem = ItemContainerGenerator.ContainerFromItem(item) as ComboBoxItem;
                if (comboBoxItem != null)
                {
                    if (!comboBoxItem.IsSelected && item is ISelectableObject<IObjectDisplayInfo<decimal>>)
                    {
                        ISelectableObject<IObjectDisplayInfo<decimal>> selectableItem = (ISelectableObject<IObjectDisplayInfo<decimal>>) item;

                        if (!String.IsNullOrEmpty(Text) && selectableItem.ObjectData.DisplayText == Text)
                        {
                            // FindResource searches up the resource tree and throws if the key is
                            // not found.
                            var hoverStroke = FindResource("ComboBoxItem_HoverStroke") as Brush;
                            comboBoxItem.BorderBrush = hoverStroke;

                            var hoverGradient = FindResource("ComboBoxItem_HoverGradient") as Brush;
                            comboBoxItem.Background = hoverGradient;
                            return;
                        }
                    }
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // disable mouse hover

            (GetTemplateChild("ItemsPresenter") as ItemsPresenter).MouseEnter += (sender, eventArgs) =>
            {
                foreach (var item in Items)
                {
                    var comboBoxItem = ItemContainerGenerator.ContainerFromItem(item) as ComboBoxItem;
                    if (comboBoxItem != null)
                    {
                        if (comboBoxItem.BorderBrush != null)
                        {
                            comboBoxItem.BorderBrush = Brushes.Transparent;
                        }

                        if (comboBoxItem.Background != null)
                        {
                            comboBoxItem.Background = Brushes.Transparent;
                        }
                    }
                }
            };

            // These lookups use as, so a template without a given part leaves that field null.
            _editableTextBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
            _dropDownShadowChrome = GetTemplateChild("Shdw") as Microsoft.Windows.Themes.SystemDropShadowChrome; // src:http://www.dotnetframework.org/default.aspx/4@0/WPF/WPF/System/Windows/Controls/_Primitives/PopupRoot@cs/1305376/PopupRoot@cs
            _itemsPresenter = GetTemplateChild("ItemsPresenter") as ItemsPresenter;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (RefreshToolTip)
            {
                // A new styled ToolTip is created on each DataContext change, but only while
                // RefreshToolTip is true.
                ToolTip = new ToolTip {Style = (Style) Resources["ToolTipStyle"]};
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // Setting SelectedItem to null below re-enters this method with SelectedItem null;
            // that pass skips the block and only calls base.
            if (SelectedItem != null && IsReadOnly)
            {
                ISelectable selectedItem = SelectedItem as ISelectable;

                if (ShowCheckBox)
                {
                    if (selectedItem != null)
                        selectedItem.IsSelected = !selectedItem.IsSelected;
                }
                else
                {
                    // Works like radio buttons: every other ISelectable item is cleared. If the
                    // chosen item is not ISelectable, all of them end up cleared.
                    foreach (var item in Items.OfType<ISelectable>().Where(obj => obj != selectedItem))
                    {
                        item.IsSelected = false;
                    }

                    if (selectedItem != null)
                        selectedItem.IsSelected = true;
                }

                // A change that adds an item clears SelectedItem afterwards, so picking the same entry again
                // raises a new change and toggles it once more.
                if (e.AddedItems.Count > 0)
                    SelectedItem = null;

                // Deferred to the next layout pass, so the binding is re-read after the IsSelected
                // changes have taken effect; the handler removes itself after one run.
                LayoutUpdated += CheckComboBoxLayoutUpdated;
            }

            base.OnSelectionChanged(e);
        }
       
        private void CheckComboBoxLayoutUpdated(object sender, EventArgs e)
        {
            // UpdateTarget copies the bound source value into Text again; without a binding
            // nothing happens.
            var bindingExpression = GetBindingExpression(TextProperty);
            bindingExpression?.UpdateTarget();

            LayoutUpdated -= CheckComboBoxLayoutUpdated;
        }
    }
}
