using System.Windows;
using System.Windows.Controls;

namespace MiviNor.WPFControls.Controls
{
  /// <summary>
  /// Interaction logic for Slider.xaml
  /// </summary>
  public partial class Slider : UserControl
  {
    /// <summary>
    /// Dependency property for the UserControl Title text
    /// </summary>
    public static readonly DependencyProperty TitleTextProperty = DependencyProperty.Register("TitleText", typeof(string), typeof(Slider));

    /// <summary>
    /// Dependency property for assigning decimal format string
    /// </summary>
    public static readonly DependencyProperty DecimalFormatProperty = DependencyProperty.Register("DecimalFormat", typeof(string), typeof(Slider));

    /// <summary>
    /// Triggers when the slider values are changed
    /// </summary>
    public static readonly RoutedEvent RefreshDataEvent = EventManager.RegisterRoutedEvent("RefreshData", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Slider));

    /// <summary>
    /// Sets and Gets value of the Title text property
    /// </summary>
    public string TitleText
    {
      get { return (string)GetValue(TitleTextProperty); }
      set { SetValue(TitleTextProperty, value); }
    }

    /// <summary>
    /// Sets and Gets value of the decimal format property
    /// </summary>
    public string DecimalFormat
    {
      get { return (string)GetValue(DecimalFormatProperty); }
      set { SetValue(DecimalFormatProperty, value); }
    }

    /// <summary>
    /// The constructor for the Slider control
    /// </summary>
    public Slider()
    {
      InitializeComponent();
      // Subscribing only while loaded means value changes made before the control is loaded, or
      // after it is unloaded, raise no RefreshData event.
      Loaded += SliderLoaded;
      Unloaded += SliderUnloaded;
    }

    /// <summary>
    /// Initialize the slider
    /// </summary>
    /// <param name="sender"> The sender object</param>
    /// <param name="e">The event type triggering the load</param>
    private void SliderLoaded(object sender, RoutedEventArgs e)
    {
      // Loaded can fire more than once, for example when the control is moved in the tree, so
      // subscribing here pairs with the removal in SliderUnloaded to avoid duplicate handlers.
      slider.ValueChanged += SliderOnValueChanged;
    }

    /// <summary>
    /// Deinitialize the slider
    /// </summary>
    /// <param name="sender">The sender object</param>
    /// <param name="e">The event type triggering the unload</param>
    private void SliderUnloaded(object sender, RoutedEventArgs e)
    {
      slider.ValueChanged -= SliderOnValueChanged;
    }

    /// <summary>
    /// Raises a refresh data event indicating change in slider value.
    /// </summary>
    /// <param name="sender">The sender object</param>
    /// <param name="e">Arguments triggering the slider change</param>
    private void SliderOnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
      // The event bubbles, so any ancestor can handle RefreshData for every change in slider value
      // without a reference to this control.
      RaiseEvent(new RoutedEventArgs(RefreshDataEvent));
    }
  }
}
