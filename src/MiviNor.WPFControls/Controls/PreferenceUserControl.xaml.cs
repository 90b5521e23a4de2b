using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MiviNor.WPFControls.Controls {
  /// <summary>
  ///   Interaction logic for PreferenceUserControl.xaml
  /// </summary>
  public partial class PreferenceUserControl : UserControl {
    #region Public Members

    // Using a DependencyProperty as the backing store for Preference1Caption.
    public static DependencyProperty Preference1CaptionProperty = DependencyProperty.Register("Preference1Caption", typeof (string), typeof (PreferenceUserControl));

    // Using a DependencyProperty as the backing store for Preference2Caption.
    public static DependencyProperty Preference2CaptionProperty = DependencyProperty.Register("Preference2Caption", typeof (string), typeof (PreferenceUserControl));

    // Using a DependencyProperty as the backing store for SelectedPreference1.  This enables animation, styling, binding, etc...
    public static DependencyProperty SelectedPreference1Property = DependencyProperty.Register("SelectedPreference1", typeof (bool), typeof (PreferenceUserControl));

    // Using a DependencyProperty as the backing store for SelectedPreference2.  This enables animation, styling, binding, etc...
    public static DependencyProperty SelectedPreference2Property = DependencyProperty.Register("SelectedPreference2", typeof (bool), typeof (PreferenceUserControl));

    // Using a DependencyProperty as the backing store for Preference1ImageUri.  This enables animation, styling, binding, etc...
    public static DependencyProperty Preference1ImageUriProperty = DependencyProperty.Register("Preference1ImageUri", typeof (ImageSource), typeof (PreferenceUserControl), null);

    // Using a DependencyProperty as the backing store for Preference2ImageUri.  This enables animation, styling, binding, etc...
    public static DependencyProperty Preference2ImageUriProperty = DependencyProperty.Register("Preference2ImageUri", typeof (ImageSource), typeof (PreferenceUserControl), null);

    // Using a DependencyProperty as the backing store for Preference1CheckedImageUri.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty Preference1CheckedImageUriProperty = DependencyProperty.Register(
        "Preference1CheckedImageUri", typeof (ImageSource), typeof (PreferenceUserControl), new PropertyMetadata(null));

    // Using a DependencyProperty as the backing store for Preference2CheckedImageUri.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty Preference2CheckedImageUriProperty = DependencyProperty.Register(
        "Preference2CheckedImageUri", typeof (ImageSource), typeof (PreferenceUserControl), new PropertyMetadata(null));

    // Using a DependencyProperty as the backing store for RadioButtonsGroupName.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty RadioButtonsGroupNameProperty = DependencyProperty.Register(
        "RadioButtonsGroupName", typeof(string), typeof(PreferenceUserControl), null);

    public string Preference1Caption {
      get { return (string) GetValue(Preference1CaptionProperty); }
      set { SetValue(Preference1CaptionProperty, value); }
    }

    public string Preference2Caption {
      get { return (string) GetValue(Preference2CaptionProperty); }
      set { SetValue(Preference2CaptionProperty, value); }
    }

    /// <summary>
    /// Bound TwoWay to Choice1.IsChecked. Registered without metadata, so it defaults to false, and
    /// the host is never pushed a value until the user clicks or the radio button changes.
    /// </summary>
    public bool SelectedPreference1 {
      get { return (bool) GetValue(SelectedPreference1Property); }
      set { SetValue(SelectedPreference1Property, value); }
    }

    /// <summary>
    /// Bound TwoWay to Choice2.IsChecked. Nothing here keeps it the opposite of
    /// SelectedPreference1; that exclusivity comes only from the shared radio button group, so a
    /// host can set both to true at once.
    /// </summary>
    public bool SelectedPreference2 {
      get { return (bool) GetValue(SelectedPreference2Property); }
      set { SetValue(SelectedPreference2Property, value); }
    }

    /// <summary>
    /// Image shown while Choice1 is unchecked. It is drawn at a fixed 24 by 24 whatever the source
    /// size.
    /// </summary>
    public ImageSource Preference1ImageUri {
      get { return (ImageSource)GetValue(Preference1ImageUriProperty); }
      set { SetValue(Preference1ImageUriProperty, value); }
    }

    public ImageSource Preference2ImageUri {
      get { return (ImageSource)GetValue(Preference2ImageUriProperty); }
      set { SetValue(Preference2ImageUriProperty, value); }
    }

    /// <summary>
    /// Replaces Preference1ImageUri through a style trigger only while Choice1 is checked. When
    /// this is null, the image goes blank instead of falling back to the unchecked image.
    /// </summary>
    public ImageSource Preference1CheckedImageUri {
      get { return (ImageSource) GetValue(Preference1CheckedImageUriProperty); }
      set { SetValue(Preference1CheckedImageUriProperty, value); }
    }

    public ImageSource Preference2CheckedImageUri {
      get { return (ImageSource) GetValue(Preference2CheckedImageUriProperty); }
      set { SetValue(Preference2CheckedImageUriProperty, value); }
    }

    /// <summary>
    /// Both radio buttons take this group name. Selectors given the same name exclude one another
    /// across controls; when it is left null, each pair groups by its own parent panel.
    /// </summary>
    public string RadioButtonsGroupName {
      get { return (string)GetValue(RadioButtonsGroupNameProperty); }
      set { SetValue(RadioButtonsGroupNameProperty, value); }
    }
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public PreferenceUserControl() {
      // Loads the XAML, whose bindings all target this instance by the name ChoiceUserControl. The
      // properties are only bound there and have no change callbacks, so every piece of behaviour
      // lives in that markup.
      InitializeComponent();
    }
    #endregion
  }
}
