using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.View_Interfaces;

namespace MiviNor.WPFControls.Controls
{
  /// <summary>
  /// Interaction logic for ValidationSummary.xaml
  /// </summary>
  public partial class ValidationSummary : IErrorViewer
  {
    private readonly List<DependencyObject> _elements = new List<DependencyObject>();
    private readonly Dictionary<FrameworkElement, string> _errorMessages = new Dictionary<FrameworkElement, string>();
    private ObservableCollection<string> _errorMsgCollection;

    /// <summary>
    /// The constructor for validation summary UserControl
    /// </summary>
    public ValidationSummary()
    {
      InitializeComponent();

      Loaded += OnLoaded;
    }

    /// <summary>
    /// Assigns the error message collection to the items control
    /// </summary>
    /// <param name="sender">The sender object</param>
    /// <param name="routedEventArgs">The trigger argument</param>
    private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
      // The collection is built only on load, so it starts with any errors already gathered.
      _errorMsgCollection = new ObservableCollection<string>(_errorMessages.Values);
      ItemsControl.ItemsSource = _errorMsgCollection;
    }

    /// <summary>
    /// This method sets Dependency object element for validation
    /// </summary>
    /// <param name="element">The element to validate</param>
    public void SetElement(DependencyObject element)
    {
      if (!_elements.Contains(element))
      {
        _elements.Add(element);
        // Each element is registered once, so repeated calls with the same element never attach a
        // second handler.
        Validation.AddErrorHandler(element, ElementValidationError);
      }
    }

    /// <summary>
    /// Handler for the Validation error
    /// </summary>
    /// <param name="sender">The sender object</param>
    /// <param name="e">ValidationErrorEventArgs containing various error messages</param>
    private void ElementValidationError(object sender, ValidationErrorEventArgs e)
    {
      // The whole logical subtree of the sender is rescanned, so errors that were cleared are
      // dropped and the summary is not only appended to.
      GetErrorsRecursive(sender as FrameworkElement, _errorMessages);
      if (_errorMsgCollection == null)
      {
        return;
      }

      // The visible list is rebuilt from the dictionary in full, because a changed message for one
      // element must replace its old text.
      _errorMsgCollection.Clear();
      foreach (string error in _errorMessages.Values)
      {
        _errorMsgCollection.Add(error);
      }
    }

    /// <summary>
    /// This method set the errors in the WPF Page with associated FrameworkElements.
    /// </summary>
    /// <param name="elem"> The WPF Elements</param>
    /// <param name="errors"> The error dictionary</param>
    private void GetErrorsRecursive(FrameworkElement elem,
                                    Dictionary<FrameworkElement, string> errors)
    {
      // The old entry is removed first, so an element whose error has cleared leaves the list, and
      // Add below cannot throw on a duplicate key.
      errors.Remove(elem);

      if (Validation.GetHasError(elem))
      {
        foreach (ValidationError validationError in Validation.GetErrors(elem))
        {
          errors.Add(elem, validationError.ErrorContent.ToString());
          // Only the first error of an element is kept, because the dictionary holds one message
          // per element.
          break;
        }
      }

      foreach (object data in LogicalTreeHelper.GetChildren(elem))
      {
        // Only FrameworkElement children are walked; other logical children, such as plain content
        // objects, are skipped.
        if (data is FrameworkElement)
        {
          GetErrorsRecursive(data as FrameworkElement, errors);
        }
      }
    }
  }
}
