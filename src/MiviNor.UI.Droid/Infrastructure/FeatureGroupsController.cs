/*
 * Builds and maintains the Android views for a list of feature property groups. Each group becomes
 * an inflated header box holding one tile per visible property, and each tile gets an editor
 * chosen by the property's runtime type. Assigning Groups posts a full rebuild to the parent
 * layout's UI queue, which removes the old views, disposes the old binders and lays out new ones.
 * Every tile's model binder is kept with its group in a parallel list of tuples, so a group's
 * binders can be disposed when its view is removed or when the controller is cleared or disposed.
 * Text editors get sequential view ids from a static counter so the keyboard's Next action can
 * move focus forward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.ToolAdvisor;
using MiviNor.Interface;
using MiviNor.UI.Droid.FinalScreens.ToolAdvisor;
using MiviNor.UI.Droid.Infrastructure.Bindings;
using MiviNor.UI.Droid.Infrastructure.Bindings.Converters;
using MiviNor.UI.Droid.Infrastructure.Controls;
using Android.Text.Method;
using Android.Text;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Common.Core;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using System.Runtime.CompilerServices;
using MiviNor.Client.Infrastructure.View_Models.Machining;

namespace MiviNor.UI.Droid.Infrastructure
{
    class FeatureGroupsController : IDisposable
    {
        private readonly ViewGroup _parentLayout;
        private readonly LayoutInflater _inflater;
        private IEnumerable<FeaturePagePropertyGroup> _groups;
        /// <summary>
        /// Shared by every editor that GetPropertyView adds to a tile: a fixed width of 200 dp
        /// converted to pixels, with wrap-content height.
        /// </summary>
        private LinearLayout.LayoutParams _editableLayoutParams;

        /// <summary>
        /// Starting view id for editors. Clear resets the counter to this value, so the first
        /// editable control after a rebuild gets id 900000, the next gets 900001, and so on.
        /// </summary>
        private const int BaseTabOrder = 900000;
        /// <summary>
        /// Static, so every controller instance shares and advances one counter, and Clear on any
        /// instance resets it for all of them.
        /// </summary>
        private static int _currentTabOrder;

        /// <summary>
        /// The group and viewinfo parallel list
        /// Required so when we remove a group, we can remove the appropriate viewgroup at the same index
        /// </summary>
        private readonly List<Tuple<FeaturePagePropertyGroup, ViewGroup, List<IDisposable>>> _groupTuples =
            new List<Tuple<FeaturePagePropertyGroup, ViewGroup, List<IDisposable>>>();


        /// <summary>
        /// When no inflater is passed, one is taken from the parent layout's context, so the parent
        /// layout must not be null.
        /// </summary>
        public FeatureGroupsController(ViewGroup parentLayout, LayoutInflater inflater = null)
        {
            _parentLayout = parentLayout;
            _inflater = inflater ?? LayoutInflater.From(parentLayout.Context);
            _editableLayoutParams = new LinearLayout.LayoutParams(ViewHelper.DpToPx(200f), ViewGroup.LayoutParams.WrapContent);

        }

        public IEnumerable<FeaturePagePropertyGroup> Groups
        {
            set
            {
                // The rebuild is posted to the parent's message queue and runs later on the UI
                // thread, so the getter keeps returning the previous groups until the posted
                // action has run. Clear runs first so the old views and binders are gone before
                // BuildAll appends new ones.
                _parentLayout.Post(() =>
                {
                    Clear();
                    _groups = value;

                    BuildAll();
                });
            }
            get => _groups;
        }

        /// <summary>
        /// Appends each group's box in enumeration order and records its tuple at the matching
        /// index, which OnListChanged relies on to map list indexes to views. A null group list
        /// leaves the layout empty.
        /// </summary>
        private void BuildAll()
        {
            if (_groups == null) return;
            foreach (var group in _groups)
            {
                var newGroup = GetGroupView(group);
                _parentLayout.AddView(newGroup.Item2);
                _groupTuples.Add(newGroup);
            }
        }

        /// <summary>
        /// Inflates a header box, fills in its title and delete button, then adds one tile per
        /// property. The returned tuple holds the group, its box and the binders created for its
        /// tiles, and the caller is responsible for disposing those binders.
        /// </summary>
        private Tuple<FeaturePagePropertyGroup, ViewGroup, List<IDisposable>> GetGroupView(FeaturePagePropertyGroup group)
        {
            var groupBox = (ViewGroup)_inflater.Inflate(Resource.Layout.feature_group_header, null);

            groupBox.FindViewById<TextView>(Resource.Id.headerTextView).Text = group.Title;
            var deleteButton = groupBox.FindViewById<ImageView>(Resource.Id.deleteButton);
            if (group.IsDeletable)
            {
                // The click handler only calls OnDeleted on the group; this method removes no
                // views itself.
                var g = group;
                deleteButton.Visibility = ViewStates.Visible;
                deleteButton.Clickable = true;
                deleteButton.Click += (s, e) => g.OnDeleted();
            }
            else
            {
                deleteButton.Visibility = ViewStates.Gone;
            }

            var propertiesLayout = groupBox.FindViewById<ViewGroup>(Resource.Id.groupfeaturesLayout);
            var binders = new List<IDisposable>();

            if (group.Properties != null)
            {
                // Only properties that are visible at build time get a tile, so a property that
                // becomes visible later has no view until the group is rebuilt. Tiles that are
                // already built follow IsVisible through their binding.
                foreach (var prop in group.Properties.Where(x => x.IsVisible))
                    {
                        propertiesLayout.AddView(GetPropertyView(prop, binders));
                    }
                }

                return new Tuple<FeaturePagePropertyGroup, ViewGroup, List<IDisposable>>(group, groupBox, binders);
        }

        /// <summary>
        /// Inflates a tile, picks an editor by the property's runtime type, binds it through a
        /// ModelBinder that is added to binders, and inserts the editor at index 1 of the tile. The
        /// tolerance branch is tested before the plain numeric branch, so a property that matches
        /// both types gets the three-box editor.
        /// </summary>
        private View GetPropertyView(IFeaturePagePropertyBase prop,
            List<IDisposable> binders)
        {
            var propLayout = (LinearLayout)_inflater.Inflate(Resource.Layout.feature_tile, null);
            propLayout.FindViewById<TextView>(Resource.Id.featureTitle).Text = prop.Title;
            var statusImageView = propLayout.FindViewById<ImageViewEx>(Resource.Id.featureStatusImage);

            // Styled attributes for the secondary text color. The drawable at index 0 becomes the
            // background of the spinners and drop-downs below, and the array is recycled at the
            // end of the method.
            var ta = _parentLayout.Context.Theme.ObtainStyledAttributes(new[] { Resource.Attribute.secondaryTextColor });
            var minHeight = _parentLayout.Context.Resources.GetDimensionPixelSize(Resource.Dimension.combo_feature_min_height);

            View property;
            if (prop is NumericFeaturePagePropertyWithTolerance toleranceProp)
            {
                property = _inflater.Inflate(Resource.Layout.numberbox_tolerance_tile, null);
                var modelBinder = ModelBinder.Create(toleranceProp);
                var valueControl = property.FindViewById<EditText>(Resource.Id.editbox_val);
                var highControl = property.FindViewById<EditText>(Resource.Id.editbox_tol_high);
                var lowControl = property.FindViewById<EditText>(Resource.Id.editbox_tol_low);
                var unit = property.FindViewById<TextView>(Resource.Id.unit);

                // The value and both tolerance bounds are edited two-way, while the unit label
                // only follows the model.
                modelBinder.BindTextTwoWay(valueControl, m => m.Value);
                modelBinder.BindTextTwoWay(highControl, m => m.HighTolerance);
                modelBinder.BindTextTwoWay(lowControl, m => m.LowTolerance);
                modelBinder.BindOneWay(unit, x => x.Text, x => x.Unit);

                // One handler serves all three boxes. It checks HasFocus because FocusChange also
                // fires when focus is lost, and only gaining focus should start editing.
                EventHandler<View.FocusChangeEventArgs> focusCallback = (sender, args) =>
                {
                    if (((TextView)sender).HasFocus)
                        toleranceProp.StartEditing();
                };

                valueControl.FocusChange += focusCallback;
                highControl.FocusChange += focusCallback;
                lowControl.FocusChange += focusCallback;

                valueControl.AfterTextChanged += EditViewDecimalHelper.AfterTextChanged;
                highControl.AfterTextChanged += EditViewDecimalHelper.AfterTextChanged;
                lowControl.AfterTextChanged += EditViewDecimalHelper.AfterTextChanged;

                // Tile visibility follows the model's IsVisible through the converter.
                modelBinder.BindOneWay(propLayout, v => v.Visibility, m => m.IsVisible, new BoolToVisibilityConverter());

                // The status image is set once now and again on every Image change notification.
                ImageHelper.SetUrlDrawable(statusImageView, toleranceProp.Image);
                modelBinder.BindOnPropertyChanged(m => m.Image, () =>
                {
                    ImageHelper.SetUrlDrawable(statusImageView, toleranceProp.Image);
                });
                modelBinder.UpdateAllViews();
                binders.Add(modelBinder);

                // Only the value box joins the id chain and gets the Next handler. For example,
                // with the counter at 900004 the box gets id 900004 and forward target 900005,
                // which is the id the next editable control will receive.
                valueControl.Id = _currentTabOrder;
                _currentTabOrder++;

                valueControl.NextFocusForwardId = _currentTabOrder;
                valueControl.EditorAction += EditboxOnEditorAction;
            }
            else if (prop is NumericFeaturePageProperty numericProp)
            {
                // Same wiring as the tolerance editor, but with a single value box.
                property = _inflater.Inflate(Resource.Layout.numberbox_tile, null);
                var modelBinder = ModelBinder.Create(numericProp);
                var valueControl = property.FindViewById<EditText>(Resource.Id.editbox_val);
                var unit = property.FindViewById<TextView>(Resource.Id.unit);


                modelBinder.BindTextTwoWay(valueControl, m => m.Value);
                modelBinder.BindOneWay(unit, x => x.Text, x => x.Unit);

                EventHandler<View.FocusChangeEventArgs> focusCallback = (sender, args) =>
                {
                    if (((TextView)sender).HasFocus)
                        numericProp.StartEditing();
                };

                valueControl.FocusChange += focusCallback;

                valueControl.AfterTextChanged += EditViewDecimalHelper.AfterTextChanged;

                modelBinder.BindOneWay(propLayout, v => v.Visibility, m => m.IsVisible, new BoolToVisibilityConverter());

                ImageHelper.SetUrlDrawable(statusImageView, numericProp.Image);
                modelBinder.BindOnPropertyChanged(m => m.Image, () => ImageHelper.SetUrlDrawable(statusImageView, numericProp.Image));

                modelBinder.UpdateAllViews();
                binders.Add(modelBinder);

                valueControl.Id = _currentTabOrder;
                _currentTabOrder++;

                valueControl.NextFocusForwardId = _currentTabOrder;
                valueControl.EditorAction += EditboxOnEditorAction;
            }
            else if (prop is ComboboxEditableFeaturePageProperty)
            {
                var comboProp = (ComboboxEditableFeaturePageProperty)prop;
                var combobox = new Combobox(_parentLayout.Context);

                combobox.SetMinimumHeight(minHeight);

                // Opening the drop-down counts as starting an edit.
                combobox.DropDownOpened += (s, e) => comboProp.StartEditing();

                // Picking an item and typing free text both end up in DisplayText. The first
                // callback copies the chosen item's DisplayText and the second copies the typed
                // string.
                combobox.SetItemsSource(comboProp.SelectableValues,
                                        i => i.DisplayText,
                                        i => comboProp.DisplayText = i.DisplayText,
                                        s => comboProp.DisplayText = s);
                property = combobox;

                var modelBinder = ModelBinder.Create(comboProp);

                // When the model replaces its choices, the items source is set again with the same
                // callbacks.
                modelBinder.BindOnPropertyChanged(m => m.SelectableValues, () =>
                {
                    combobox.SetItemsSource(comboProp.SelectableValues,
                                            i => i.DisplayText,
                                            i => comboProp.DisplayText = i.DisplayText,
                                            s => comboProp.DisplayText = s);
                });

                // The combobox text only follows DisplayText; values flow back to the model
                // through the callbacks above.
                modelBinder.BindOneWay(combobox, v => v.Text, m => m.DisplayText);
                modelBinder.BindOneWay(propLayout, v => v.Visibility, m => m.IsVisible, new BoolToVisibilityConverter());

                ImageHelper.SetUrlDrawable(statusImageView, comboProp.Image);
                modelBinder.BindOnPropertyChanged(m => m.Image, () => ImageHelper.SetUrlDrawable(statusImageView, comboProp.Image));

                modelBinder.UpdateAllViews();
                binders.Add(modelBinder);
            }
            else if (prop is ComboboxFeaturePageProperty comboFeatueProp)
            {
                var comboFeatureProp = prop as ComboboxFeaturePageProperty;
                var label = propLayout.FindViewById<TextView>(Resource.Id.featureTitle);
                // With a display image id, the text title is hidden and an image is inserted at
                // index 0 of the tile, weighted to fill the spare width. Tapping the image shows
                // the title as a tooltip.
                if (comboFeatureProp.DalProperty.DisplayImageId.HasValue)
                {
                    label.Visibility = ViewStates.Gone;
                    var imageParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    imageParams.Weight = 1f;
                    var labelImage = new ImageViewEx(_parentLayout.Context);
                    labelImage.SetAdjustViewBounds(true);
                    labelImage.SetScaleType(ImageView.ScaleType.FitStart);
                    labelImage.SetPadding(0, 0, 5, 0);
                    labelImage.Click += (object sender, EventArgs e) => TooltipHelper.ShowTooltip(comboFeatureProp.Title, labelImage, GravityFlags.Bottom, 3000).AndDoNothing();
                    Uri uri = ApplicationObjectsProvider.Instance.Get<IImageCacheService>().FindSynchronous(comboFeatureProp.DalProperty.DisplayImageId.Value, ImageGroup.Machining, Brand.Pace, false);
                    ImageHelper.SetUrlDrawable(labelImage, uri.AbsoluteUri);
                    
                    propLayout.AddView(labelImage, 0, imageParams);

                }
                // The spinner's choice reaches the model through ItemSelected. The model's
                // SelectedValue is read only once here to set the starting position, and IndexOf
                // gives -1 if the value is not in the list.
                var combobox = new SpinnerEx(_parentLayout.Context);
                combobox.Background = ta.GetDrawable(0);


                combobox.Adapter = new MachiningFeatureItemAdapter(comboFeatureProp.SelectableValues);

                combobox.SetSelection(comboFeatureProp.SelectableValues.IndexOf(comboFeatureProp.SelectedValue));
                combobox.ItemSelected += (object sender, AdapterView.ItemSelectedEventArgs args) =>
                {
                    // Maps the spinner position back to an adapter item. The adapter is read from
                    // the spinner on each event, so it is the one currently attached.
                    comboFeatureProp.SelectedValue = ((MachiningFeatureItemAdapter)combobox.Adapter)[args.Position];
                };

                // Tapping the spinner counts as starting an edit.
                combobox.SpinnerClick += (s, args) => comboFeatureProp.StartEditing();
                property = combobox;

                var modelBinder = ModelBinder.Create(comboFeatureProp);

                modelBinder.BindOneWay(propLayout, v => v.Visibility, m => m.IsVisible, new BoolToVisibilityConverter());


                ImageHelper.SetUrlDrawable(statusImageView, comboFeatureProp.Image);
                modelBinder.BindOnPropertyChanged(m => m.Image, () => ImageHelper.SetUrlDrawable(statusImageView, comboFeatureProp.Image));

                modelBinder.UpdateAllViews();
                binders.Add(modelBinder);
            }
            else if (prop is MultiSelectFeaturePageProperty multiProp)
            {
                // Drop-down with the shared background and minimum height. Its adapter is rebuilt
                // whenever SelectableValues changes.
                var combobox = CreateDropDownList(ta.GetDrawable(0), minHeight);

                combobox.DropDownAdapter = GetMultiFeatureAdapter(multiProp);

                combobox.DropDownOpened += (s, e) => multiProp.StartEditing();
                property = combobox;

                var modelBinder = ModelBinder.Create(multiProp);

                modelBinder.BindOneWay(propLayout, v => v.Visibility, m => m.IsVisible, new BoolToVisibilityConverter());
                ImageHelper.SetUrlDrawable(statusImageView, multiProp.Image);
                modelBinder.BindOnPropertyChanged(m => m.Image, () =>
                {
                    ImageHelper.SetUrlDrawable(statusImageView, multiProp.Image);
                });
                modelBinder.BindOnPropertyChanged(m => m.SelectableValues, () =>
                {
                    // The rebuild is posted, so the adapter is replaced on the UI thread after the
                    // change notification has been handled.
                    combobox.Post(() =>
                    {
                        combobox.DropDownAdapter = GetMultiFeatureAdapter(multiProp);
                    });
                });
                modelBinder.UpdateAllViews();
                binders.Add(modelBinder);
            }
            else if (prop is EnumFeaturePagePropertyBase enumProp)
            {
                // Same spinner wiring as the combobox branch, without the label image.
                var combobox = new SpinnerEx(_parentLayout.Context);
                combobox.Background = ta.GetDrawable(0);

                combobox.Adapter = new MachiningFeatureItemAdapter(enumProp.SelectableValues);

                combobox.SetSelection(enumProp.SelectableValues.IndexOf(enumProp.SelectedValue));
                combobox.ItemSelected += (object sender, AdapterView.ItemSelectedEventArgs args) =>
                {
                    enumProp.SelectedValue = ((MachiningFeatureItemAdapter)combobox.Adapter)[args.Position];
                };

                combobox.SpinnerClick += (s, args) => enumProp.StartEditing();
                property = combobox;

                var modelBinder = ModelBinder.Create(enumProp);

                modelBinder.BindOneWay(propLayout, v => v.Visibility, m => m.IsVisible, new BoolToVisibilityConverter());
                ImageHelper.SetUrlDrawable(statusImageView, enumProp.Image);
                modelBinder.BindOnPropertyChanged(m => m.Image, () => ImageHelper.SetUrlDrawable(statusImageView, enumProp.Image));

                modelBinder.UpdateAllViews();
                binders.Add(modelBinder);
            }
            else if (prop is MaterialFeaturePageProperty materialProp)
            {
                // Built inline with the same settings that CreateDropDownList applies.
                var combobox = new DropDownList(_parentLayout.Context);
                combobox.Background = ta.GetDrawable(0);
                combobox.SetMinimumHeight(minHeight);

                combobox.DropDownAdapter = GetMaterialsAdapter(materialProp);
                combobox.DropDownOpened += (s, e) => materialProp.StartEditing();
                property = combobox;

                var modelBinder = ModelBinder.Create(materialProp);
                modelBinder.BindOneWay(propLayout, v => v.Visibility, m => m.IsVisible, new BoolToVisibilityConverter());

                ImageHelper.SetUrlDrawable(statusImageView, materialProp.Image);
                modelBinder.BindOnPropertyChanged(m => m.Image, () => ImageHelper.SetUrlDrawable(statusImageView, materialProp.Image));

                modelBinder.BindOnPropertyChanged(m => m.SelectableValues, () =>
                {
                    combobox.Post(() =>
                    {
                        combobox.DropDownAdapter = GetMaterialsAdapter(materialProp);
                    });
                });
                modelBinder.UpdateAllViews();
                binders.Add(modelBinder);
            }
            else if (prop is StringFeaturePageProperty stringProp)
            {
                // Plain text without suggestions. The Next IME action is added so the keyboard
                // offers Next and EditboxOnEditorAction can move focus.
                var editBox = new EditText(_parentLayout.Context)
                {
                    InputType = InputTypes.ClassText | InputTypes.TextFlagNoSuggestions
                };
    
                editBox.ImeOptions |= ImeAction.Next;
                editBox.FocusChange += (sender, args) =>
                {
                    if (((TextView)sender).HasFocus)
                        stringProp.StartEditing();
                };
                property = editBox;

                var modelBinder = ModelBinder.Create(stringProp);
                modelBinder.BindTextTwoWay(editBox, m => m.Value);
                modelBinder.BindOneWay(propLayout, v => v.Visibility, m => m.IsVisible, new BoolToVisibilityConverter());

                ImageHelper.SetUrlDrawable(statusImageView, stringProp.Image);
                modelBinder.BindOnPropertyChanged(m => m.Image, () => ImageHelper.SetUrlDrawable(statusImageView, stringProp.Image));

                modelBinder.UpdateAllViews();
                binders.Add(modelBinder);

                // Post-increment: the box takes the current id, and its forward target is the
                // following id, which the next editor will take.
                editBox.Id = _currentTabOrder++;
                editBox.NextFocusForwardId = _currentTabOrder;

                editBox.EditorAction += EditboxOnEditorAction;
            }
            else if (prop is UnboundTextboxWithComboFeaturePageProperty)
            {
                var comboProp = (UnboundTextboxWithComboFeaturePageProperty)prop;
                property = _inflater.Inflate(Resource.Layout.textbox_combo_tile, null);
                var modelBinder = ModelBinder.Create(comboProp);

                var valueControl = property.FindViewById<EditText>(Resource.Id.editbox_val);
                var combobox = property.FindViewById<SpinnerEx>(Resource.Id.value_combobox);
                combobox.Background = ta.GetDrawable(0);

                combobox.Adapter = new MachiningFeatureItemAdapter(comboProp.SelectableValues);

                combobox.SetSelection(comboProp.SelectableValues.IndexOf(comboProp.SelectedValue));
                combobox.ItemSelected += (object sender, AdapterView.ItemSelectedEventArgs args) =>
                {
                    comboProp.SelectedValue = ((MachiningFeatureItemAdapter)combobox.Adapter)[args.Position];
                };

                combobox.SpinnerClick += (s, args) => comboProp.StartEditing();

                // Number keyboard with decimal and sign. The key listener then limits input to
                // digits, comma, period, minus and plus, so either decimal separator can be typed.
                valueControl.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal | InputTypes.NumberFlagSigned;
                valueControl.KeyListener = DigitsKeyListener.GetInstance("1234567890,.-+");
                valueControl.FocusChange += (sender, args) =>
                {
                    if (((TextView)sender).HasFocus)
                        comboProp.StartEditing();
                };

                modelBinder.BindTextTwoWay(valueControl, m => m.Value);

                modelBinder.BindOneWay(propLayout, v => v.Visibility, m => m.IsVisible, new BoolToVisibilityConverter());
                modelBinder.UpdateAllViews();
                binders.Add(modelBinder);

                // This tile type shows no status image.
                statusImageView.Visibility = ViewStates.Gone;

                valueControl.Id = _currentTabOrder++;
                valueControl.NextFocusForwardId = _currentTabOrder;

                valueControl.EditorAction += EditboxOnEditorAction;
            }
            else if (prop is UnboundTextboxFeaturePageProperty textProp)
            {
                var editBox = new EditText(_parentLayout.Context);

                // Multiline boxes grow from two to five lines; single-line boxes are held to one
                // line.
                if (textProp.Multiline)
                {
                    editBox.InputType = InputTypes.ClassText | InputTypes.TextFlagMultiLine | InputTypes.TextFlagNoSuggestions;
                    editBox.SetMinLines(2);
                    editBox.SetMaxLines(5);
                }
                else
                {
                    editBox.InputType = InputTypes.ClassText | InputTypes.TextFlagNoSuggestions;
                    editBox.SetMaxLines(1);
                }
                editBox.FocusChange += (sender, args) =>
                {
                    if (((TextView)sender).HasFocus)
                        textProp.StartEditing();
                };
                editBox.ImeOptions |= ImeAction.Next;
                property = editBox;

                var modelBinder = ModelBinder.Create(textProp);
                modelBinder.BindTextTwoWay(editBox, m => m.Value);
                modelBinder.BindOneWay(propLayout, v => v.Visibility, m => m.IsVisible, new BoolToVisibilityConverter());
                modelBinder.UpdateAllViews();
                binders.Add(modelBinder);

                statusImageView.Visibility = ViewStates.Gone;

                editBox.Id = _currentTabOrder++;
                editBox.NextFocusForwardId = _currentTabOrder;

                editBox.EditorAction += EditboxOnEditorAction;
            }
            else if (prop is UnboundComboboxFeaturePageProperty)
            {
                var comboProp = (UnboundComboboxFeaturePageProperty)prop;
                var dropdown = CreateDropDownList(ta.GetDrawable(0), minHeight);

                var simpleAdapter = GetSimpleAdapter(comboProp);

                // The starting index is set on both the adapter and the drop-down so the
                // highlighted row and the shown value agree. IndexOf returns -1 when SelectedValue
                // is not among the choices.
                var start = comboProp.SelectableValues.IndexOf(comboProp.SelectedValue);
                simpleAdapter.SelectedIndex = start;
                dropdown.DropDownAdapter = simpleAdapter;
                dropdown.SetSelection(start);

                dropdown.DropDownOpened += (s, e) => comboProp.StartEditing();

                var modelBinder = ModelBinder.Create(comboProp);
                // Unlike the material and multi-select branches, this rebuild is not posted and
                // runs inside the notification handler.
                modelBinder.BindOnPropertyChanged(m => m.SelectableValues, () =>
                {
                    dropdown.DropDownAdapter = GetSimpleAdapter(comboProp);
                });

                // Keeps the adapter and drop-down in step with selection changes made on the model
                // side. The adapter is read back from the drop-down, so it is the current one even
                // after a rebuild.
                modelBinder.BindOnPropertyChanged(m => m.SelectedValue, () =>
                {
                    int index = comboProp.SelectableValues.IndexOf(comboProp.SelectedValue);
                    ((DropDownListSimpleAdapter)dropdown.DropDownAdapter).SelectedIndex = index;
                    dropdown.SetSelection(index);
                });


                modelBinder.BindOneWay(propLayout, v => v.Visibility, m => m.IsVisible, new BoolToVisibilityConverter());
                modelBinder.UpdateAllViews();
                binders.Add(modelBinder);

                property = dropdown;
                statusImageView.Visibility = ViewStates.Gone;
            }
            else
            {
                // Any other property type throws, which aborts building the whole group.
                throw new NotImplementedException($"Property of type {prop.GetType().Name} is not yet supported!");
            }

            // Index 1 places the editor after the tile's first child. Every editor shares the same
            // layout params instance.
            propLayout.AddView(property, 1, _editableLayoutParams);

            ta.Recycle();

            return propLayout;
        }


        /// <summary>
        /// Handles only the Next action. It walks forward through focusable views, skips hidden
        /// edit boxes and focuses the first shown EditText. If the next view is not an EditText, or
        /// the search finds nothing, the keyboard is hidden and focus is cleared instead.
        /// </summary>
        private void EditboxOnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            var textBox = (EditText)sender;
            if (e.ActionId == ImeAction.Next)
            {
                View v = textBox;
                do
                {
                    v = v.FocusSearch(FocusSearchDirection.Forward);
                    if (v is EditText)
                    {
                        // A continue in a do-while jumps to the condition. Because v is hidden,
                        // the loop runs again and searches on from that hidden box.
                        if (!v.IsShown)
                            continue;

                        v.RequestFocus();
                        break;
                    }


                    ((InputMethodManager)textBox.Context.GetSystemService(Android.Content.Context.InputMethodService))
                        .HideSoftInputFromWindow(textBox.WindowToken, HideSoftInputFlags.None);
                    textBox.ClearFocus();
                    break;
                } while (!v.IsShown);

                // Marking the event handled stops the default Next handling from also running.
                e.Handled = true;
            }
        }

        private DropDownList CreateDropDownList(Drawable background, int minHeight)
        {
            var dropdown = new DropDownList(_parentLayout.Context)
            {
                Background = background
            };

            dropdown.SetMinimumHeight(minHeight);
            return dropdown;
        }

        /// <summary>
        /// Builds the caption list in the same order as SelectableValues, so the adapter's
        /// SelectedIndex maps straight back to an item. A non-null Command adds a single top button
        /// titled CommandTitle.
        /// </summary>
        private static DropDownListSimpleAdapter GetSimpleAdapter(UnboundComboboxFeaturePageProperty comboProp)
        {
            var items = comboProp.SelectableValues.Select(x => x.Caption).ToList();

            var adapter = new DropDownListSimpleAdapter(items);

            if(comboProp.Command != null)
                adapter.TopButtons = new Dictionary<string, ICommand>()
                    {{comboProp.CommandTitle, comboProp.Command}};

            adapter.SelectionMade += (s, e) => 
            {
                comboProp.SelectedValue = comboProp.SelectableValues[adapter.SelectedIndex];
            };

            return adapter;
        }


        /// <summary>
        /// Seeds a single-select adapter with the property's materials and current selection. A
        /// selection event with null args leaves the model unchanged.
        /// </summary>
        private static DropDownListMaterialFeatureAdapter GetMaterialsAdapter(
            MaterialFeaturePageProperty materialProp)
        {
            var prop = materialProp.Property;
            var adapter = new DropDownListMaterialFeatureAdapter(
                                                    prop.Materials,
                                                    prop.SelectedMaterialInfo)
            {
                ShowAdvancedMaterial = prop.ShowAdvancedMaterial,
                SupportsMultiselect = false
            };

            adapter.SelectionMade += (s, e) =>
            {
                if (e != null)
                    materialProp.Property.SelectedMaterialInfo = adapter.SelectedValue;
            };

            return adapter;
        }

        /// <summary>
        /// Multi-select adapter over a copy of SelectableValues that starts from the property's
        /// selected values. Select-all runs the property's command with a null parameter.
        /// </summary>
        private static DropDownListMultiSelectFeatureAdapter GetMultiFeatureAdapter(MultiSelectFeaturePageProperty multiProp)
        {
            var adapter = new DropDownListMultiSelectFeatureAdapter
            {
                AllValues = multiProp.SelectableValues.ToList(),

                InitialSelectedValues = multiProp.Property.SelectedSelectableValues,

                SupportsMultiselect = true,

                OnSelectAll = () =>
                {
                    multiProp.SelectAllCommand.Execute(null);
                },
                OnDeselectAll = () =>
                {
                    //don't deselect all
                    multiProp.Property.SelectOnlyCommand.Execute(multiProp.Property.SelectableValues[0]);
                    // After selecting only the first value, IsSelected is cleared on that same
                    // value. This step reads index 0, so it needs at least one selectable value.
                    multiProp.Property.SelectableValues[0].IsSelected = false;
                },
            };


            return adapter;
        }

        /// <summary>
        /// Binders are disposed before the tuple list is cleared, because that list is the only
        /// place they are held. Then all child views are removed and the shared id counter returns
        /// to its base.
        /// </summary>
        private void Clear()
        {
            DisposeOfAllPropertyBinders();
            _groupTuples.Clear();
            _parentLayout.RemoveAllViews();

            _currentTabOrder = BaseTabOrder;
        }

        /// <summary>
        /// Applies a single change in the group list to the views on the UI thread, keeping
        /// _groupTuples and the layout's children at the same indexes. The ItemAdded case reads the
        /// new group from _groups, so _groups must already contain it.
        /// </summary>
        private void OnListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            _parentLayout.Post(() =>
            {
                if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded)
                {
                    //Add at the same index
                    var groupTuple = GetGroupView(_groups.ElementAt(e.NewIndex));
                    _parentLayout.AddView(groupTuple.Item2, e.NewIndex);
                    _groupTuples.Insert(e.NewIndex, groupTuple);
                }
                else if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemDeleted)
                {
                    //remove it this index
                    Tuple<FeaturePagePropertyGroup, ViewGroup, List<IDisposable>> groupTuple = _groupTuples[e.NewIndex];

                    //clean up property binders before removing views
                    foreach (var binder in groupTuple.Item3)
                    {
                        binder.Dispose();
                    }

                    // For deletions the removed position arrives in NewIndex. The tuple is removed
                    // by reference, so the list shrinks at the same index as the layout.
                    _parentLayout.RemoveView(groupTuple.Item2);
                    _groupTuples.Remove(groupTuple);
                }
                else if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemChanged)
                {
                    //Remove and add
                    OnListChanged(sender, new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemDeleted, e.NewIndex));
                    // Each recursive call posts its own action, so the delete and the add run
                    // later as separate queued steps in that order, rebuilding the group at the
                    // same index.
                    OnListChanged(sender, new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemAdded, e.NewIndex));
                }
                else
                {
                    // Other change types throw inside the posted action, so the exception surfaces
                    // on the UI thread rather than to the caller.
                    throw new NotImplementedException($"Not supporting {e.ListChangedType} in FeatureGroupController at this time");
                }
            });
        }

        /// <summary>
        /// Disposes every binder of every recorded group but leaves the tuple list unchanged; Clear
        /// empties it afterwards.
        /// </summary>
        private void DisposeOfAllPropertyBinders()
        {
            foreach (var groupTuple in _groupTuples)
            {
                foreach (var binder in groupTuple.Item3)
                {
                    binder.Dispose();
                }
            }
        }

        /// <summary>
        /// Disposing clears the views, the binders and the shared id counter; the stored group list
        /// is kept.
        /// </summary>
        public void Dispose()
        {
            Clear();
        }
    }
}
