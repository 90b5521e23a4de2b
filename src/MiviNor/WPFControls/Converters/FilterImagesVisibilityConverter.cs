/*
 * Multi-value WPF converter that decides whether filter images are visible. It tests the first
 * bound value against three filter view-model types in order. The result is Visible when the
 * matching type reports images, or, for the first two types, text inside a coloured rectangle;
 * otherwise it is Collapsed. A parameter equal to "Invert" flips the result.
 */
namespace MiviNor.WPFControls.Converters
{
    using System;
    using System.Windows.Data;
    using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
    using Data;
    using System.Windows;
    using MiviNor.Interface;
    public class FilterImagesVisibilityConverter : IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;
            // Only values[0] is read and other bound values are ignored; a null value or an
            // unmatched type leaves the result Collapsed.
            var shapesColumnContent = values[0] as FilterSelectableValuesViewModel<IObjectDisplayInfo<string>>;
            if (shapesColumnContent != null)
            {
                var contentShapes = shapesColumnContent;

                if (contentShapes.HasImages || contentShapes.ShowTextInsideColoredRectangle)
                {
                    result = Visibility.Visible;
                }
            }
            else
            {
                var materialColumnContent = values[0] as FilterSelectableValuesViewModel<IObjectDisplayInfo<IMaterialInfo>>;
                if(materialColumnContent != null)
                {
                    if (materialColumnContent.HasImages || materialColumnContent.ShowTextInsideColoredRectangle)
                    {
                        result = Visibility.Visible;
                    }
                }
                else
                {
                    // This last fallback checks HasImages only; ShowTextInsideColoredRectangle is
                    // not consulted for this type.
                    var materialViewModel = values[0] as FilterSelectableValues<IObjectDisplayInfo<string>>;
                    if (materialViewModel != null && materialViewModel.HasImages)
                    {
                        result = Visibility.Visible;
                    }
                }


            }
            // Example: a view model with HasImages true gives Visible, or Collapsed when the
            // parameter is the string "Invert"; any other parameter leaves the result unchanged.
            if (parameter is string && parameter.ToString() == "Invert")
            {
                result = result == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
