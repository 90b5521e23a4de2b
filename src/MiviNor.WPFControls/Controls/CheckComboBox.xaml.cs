using MiviNor.Interface;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MiviNor.WPFControls.Controls
{
    public partial class CheckComboBox
    {
        private TextBox _editableTextBox;
        private Microsoft.Windows.Themes.SystemDropShadowChrome _dropDownShadowChrome;
        private ItemsPresenter _itemsPresenter;

        //
        // Summary:
        //     DisplayIconAndText Property.
        public static readonly DependencyProperty DisplayIconAndTextProperty =
            DependencyProperty.Register("DisplayIconAndText", typeof(bool), typeof(CheckComboBox), null);

        //
        // Summary:
        //     RefreshToolTip Property.
        public static readonly DependencyProperty RefreshToolTipProperty =
            DependencyProperty.Register("RefreshToolTip", typeof(bool), typeof(CheckComboBox), null);

        //
        // Summary:
        //     ShowMore Property.
        public static readonly DependencyProperty ShowMoreProperty =
            DependencyProperty.Register("ShowMore", typeof(bool), typeof(CheckComboBox), null);

        //
        // Summary:
        //     HighlightBorder Property.
        public static readonly DependencyProperty HiglightBorderProperty =
            DependencyProperty.Register("HighlightBorder", typeof(bool), typeof(CheckComboBox), null);

        //
        // Summary:
        //     ShowCheckBox Property.
        public static readonly DependencyProperty ShowCheckBoxProperty =
            DependencyProperty.Register("ShowCheckBox", typeof(bool), typeof(CheckComboBox), null);

        /// <summary>
        ///     Gets or sets whether the icon for an item should be displayed or not in the selected item part of the drop-down.
        /// </summary>
        public bool DisplayIconAndText
        {
            get => (bool)GetValue(DisplayIconAndTextProperty);
            set => SetValue(DisplayIconAndTextProperty, value);
        }

        /// <summary>
        ///     Gets or sets whether the ToolTip of control will refresh all the time or not.
        /// </summary>
        public bool RefreshToolTip
        {
            get => (bool)GetValue(RefreshToolTipProperty);
            set => SetValue(RefreshToolTipProperty, value);
        }

        /// <summary>
        ///     Gets or sets whether the Show More Button will be visible.
        /// </summary>
        public bool ShowMore
        {
            get => (bool)GetValue(ShowMoreProperty);
            set => SetValue(ShowMoreProperty, value);
        }

        /// <summary>
        ///     Gets or sets wether the Border will be highlighted if there is something selected.
        /// </summary>
        public bool HighlightBorder
        {
            get => (bool)GetValue(HiglightBorderProperty);
            set => SetValue(HiglightBorderProperty, value);
        }

        /// <summary>
        ///     Gets or sets wether the CheckBox (display additional CheckBox of available item) will be displayed.
        /// </summary>
        public bool ShowCheckBox
        {
            get => (bool)GetValue(ShowCheckBoxProperty);
            set => SetValue(ShowCheckBoxProperty, value);
        }

        public CheckComboBox()
        {
            InitializeComponent();
            // Handlers are not hooked up in the designer, where the data context and items are not
            // real.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                DataContextChanged += OnDataContextChanged;
                DropDownOpened += OnDropDownOpened;
            }
        }

        /// <summary>
        ///     Sets the TextBox caret to last position.
        /// </summary>
        public void SetTextBoxCaretToLastPosition()
        {
            // CaretIndex is only moved when there is text; an empty box leaves the caret where it
            // is.
            if (!string.IsNullOrEmpty(_editableTextBox.Text))
                _editableTextBox.CaretIndex = _editableTextBox.Text.Length;
        }

        /// <summary>
        ///     Update TextBox text without breaking the binding in case the Text will be empty or set to NULL.
        /// </summary>
        public void UpdateTextBoxTextWithoutBreakingBinding(string newText)
        {
            try
            {
                // SetCurrentValue changes the value without replacing the binding on Text, so a
                // null or empty string does not detach it.
                _editableTextBox.SetCurrentValue(TextBox.TextProperty, newText);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even when setting the text failed, so the caret always ends up after
                // whatever text is present.
                SetTextBoxCaretToLastPosition();
            }
        }

        /// <summary>
        ///     Get the TextBox text.
        /// </summary>
        public string GetEditableTextBoxText()
        {
            return _editableTextBox.Text;
        }

        /// <summary>
        ///     Updates the layout of the dropdown
        /// </summary>
        public void UpdateDropdownLayout()
        {
            // Measuring with unbounded space yields the full height of all items, not a height
            // clipped by the popup.
            _itemsPresenter.Measure(new Size(double.MaxValue, double.MaxValue));

            var height = _itemsPresenter.DesiredSize.Height;
            // The chrome never shrinks below its own MinHeight; the bottom margin is added so the
            // shadow stays visible. With items 40 high, MinHeight 60 and margin 5, the height
            // becomes 65.
            if (height < _dropDownShadowChrome.MinHeight) height = _dropDownShadowChrome.MinHeight;
            _dropDownShadowChrome.Height = height +
                _dropDownShadowChrome.Margin.Bottom;

            // add the height of the button in the popup, if any
            if (GetTemplateChild("EmbeddedButton") is Button embeddedButton)
            {
                // ActualHeight is zero until the button has been laid out, so calling this before
                // the popup renders adds nothing.
                _dropDownShadowChrome.Height += embeddedButton.ActualHeight;
            }
        }

        /// <summary>
        /// Containers may not exist yet when the drop-down first opens, so the highlight waits for
        /// the generator to report them.
        /// </summary>
        private void OnDropDownOpened(object sender, EventArgs e)
        {
            if (ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                SetSelectedItemBrushes();
            }
            else
                ItemContainerGenerator.StatusChanged += (sender2, eventArgs) => SetSelectedItemBrushes();
        }

        /// <summary>
        ///     Sets the selected item's border brush.
        /// </summary>
        private void SetSelectedItemBrushes()
        {
            // StatusChanged also fires for intermediate states, so anything before
            // ContainersGenerated is ignored.
            if (ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                return;

            // Only the first unselected item whose display text equals Text gets the hover look;
            // an empty Text matches nothing.
            foreach (var item in Items)
                // get the ComboBoxItem for the selected item
                if (ItemContainerGenerator.ContainerFromItem(item) is ComboBoxItem cbi && !cbi.IsSelected &&
                    item is ISelectableObject<IObjectDisplayInfo<decimal>> castedItem)
                {
                    // check if it's the selected one
                    if (!string.IsNullOrEmpty(Text) ? castedItem.ObjectData.DisplayText == Text : false)
                    {
                        // A missing resource gives null, which clears the brush instead of
                        // throwing on the cast.
                        var borderBinding = FindResource("ComboBoxItem_HoverStroke") as Brush;
                        cbi.BorderBrush = borderBinding;

                        var backgroundBinding = FindResource("ComboBoxItem_HoverGradient") as Brush;
                        cbi.Background = backgroundBinding;
                        return;
                    }
                }
        }

        /// <summary>
        /// Template parts are looked up once per applied template; the other methods read these
        /// fields, so they rely on a template having been applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            (GetTemplateChild("ItemsPresenter") as ItemsPresenter).MouseEnter += (sender, eventArgs) =>
                {
                    // When the mouse enters the list, the highlight set on opening is cleared so
                    // it does not compete with the real hover styling.
                    foreach (var item in Items)
                    {
                        if (ItemContainerGenerator.ContainerFromItem(item) is ComboBoxItem cbi)
                        {
                            if (cbi.BorderBrush != null)
                                cbi.BorderBrush = Brushes.Transparent;
                            if (cbi.Background != null)
                                cbi.Background = Brushes.Transparent;
                        }
                    }
                };

            _editableTextBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
            _dropDownShadowChrome = GetTemplateChild("Shdw") as Microsoft.Windows.Themes.SystemDropShadowChrome;
            _itemsPresenter = GetTemplateChild("ItemsPresenter") as ItemsPresenter;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Assigning a new ToolTip instance on each data context change makes the tip be
            // rebuilt for the new data.
            if (RefreshToolTip)
                ToolTip = new ToolTip
                {
                    Style = (Style)Resources["ToolTipStyle"]
                };
        }

        /// <summary>
        /// In a read-only box a pick toggles the item's ISelectable flag rather than acting as a
        /// plain selection; with check boxes shown the item flips, otherwise it becomes the only
        /// selected one.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (SelectedItem != null && IsReadOnly)
            {
                var newSelectedItem = SelectedItem as ISelectable;
                if (ShowCheckBox)
                {
                    if (newSelectedItem != null) newSelectedItem.IsSelected = !newSelectedItem.IsSelected;
                }
                else
                {
                    // Deselect all other items so that only a single item stays selected
                    // when no check boxes are shown
                    var itemsToDeselect = Items.OfType<ISelectable>().Where(obj => obj != newSelectedItem);
                    foreach (var selectable in itemsToDeselect)
                        selectable.IsSelected = false;

                    if (newSelectedItem != null) newSelectedItem.IsSelected = true;
                }

                // Causing the binding to update, if its the last item, then the tag need to be set to an empty string 
                // else it will still retain the last tag that is selected / unselected.
                if (e.AddedItems.Count == 0) SelectedItem = null;

                // The shown text is refreshed after the next layout pass, once the selection
                // change has settled; the handler detaches itself so it runs only once per change.
                LayoutUpdated += CheckComboBoxLayoutUpdated;
            }

            base.OnSelectionChanged(e);
        }

        private void CheckComboBoxLayoutUpdated(object sender, EventArgs e)
        {
            // Pushes the bound source value back into Text; with no binding on Text nothing is
            // refreshed.
            var x = GetBindingExpression(TextProperty);
            if (x != null) x.UpdateTarget();
            LayoutUpdated -= CheckComboBoxLayoutUpdated;
        }
    }
}
