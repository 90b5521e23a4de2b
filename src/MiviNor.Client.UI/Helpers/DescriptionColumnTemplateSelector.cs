/*
 * Picks the cell template for a description column: a KeyValueModel item gets JobFeatureTemplate
 * when it is a JobFeatureViewModel and AssemblyToolItemTemplate otherwise, while any other item is
 * left to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.ViewModels.Job;

namespace MiviNor.Client.UI.Helpers {
    public class DescriptionColumnTemplateSelector : DataTemplateSelector {
        #region Properties

        public DataTemplate JobFeatureTemplate { get; set; }

        public DataTemplate AssemblyToolItemTemplate { get; set; }

        #endregion

        #region Methods

        public override DataTemplate SelectTemplate (object item, DependencyObject container) {
            KeyValueModel keyValueModel = item as KeyValueModel;
            if (keyValueModel != null) {
                if (keyValueModel is JobFeatureViewModel)
                    return JobFeatureTemplate;

                // Every KeyValueModel that is not a JobFeatureViewModel ends up here, so a new
                // KeyValueModel subtype gets the assembly tool template unless a case is added
                // above.
                return AssemblyToolItemTemplate;
            }

            return base.SelectTemplate (item, container);
        }

        #endregion
    }
}
