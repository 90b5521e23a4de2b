/*
 * Loads a named WPF theme and a fixed set of shared control styles into the running application's
 * merged resource dictionaries. SetupApplicationTheme adds the theme dictionary, then calls
 * AddOtherResources to append the shared dictionaries after it. If anything fails, it tries once
 * more with the default theme, and only a failure of the default theme reaches the caller. All
 * dictionaries go into Application.Current.Resources, so this must run once an Application exists.
 */
namespace MiviNor.UITheme
{
    using MiviNor.Common;
    using MiviNor.Common.Core;
    using System;
    using System.Windows;

    public class ApplicationResourceManager
    {
        /// <summary>
        /// A null, empty or whitespace name falls back to the default theme, and any other name is
        /// tried first. The method recurses at most once, because the retry passes null, which
        /// resolves to the default theme.
        /// </summary>
        public static void SetupApplicationTheme(string themeName = null)
        {
            try
            {
                if (ExtensionMethods.IsNullOrEmptyOrWhiteSpace(themeName))
                {
                    themeName = "MiviNorTheme";
                }
                ResourceDictionary resourceDictionary = new ResourceDictionary()
                {
                    Source = new Uri(string.Format("pack://application:,,,/DrateTec;component/{0}/{1}.xaml", themeName, themeName))
                };
                Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
                // The shared dictionaries are added after the theme because, for duplicate keys,
                // WPF resolves to the merged dictionary added last. A key defined both in the
                // theme and in a shared dictionary therefore resolves to the shared one.
                ApplicationResourceManager.AddOtherResources();
            }
            catch (Exception)
            {
                // The comparison ignores case, so an explicit "mivinortheme" that fails is
                // rethrown rather than retried as itself. A failure inside AddOtherResources also
                // lands here, and any dictionaries already added stay in place when the retry
                // appends more.
                if (string.Compare(themeName, "MiviNorTheme", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    throw;
                }
                ApplicationResourceManager.SetupApplicationTheme(null);
            }
        }

        /// <summary>
        /// Appends the shared dictionaries in a fixed order, and each Add completes before the next
        /// one loads. An exception partway through leaves the earlier dictionaries merged.
        /// </summary>
        private static void AddOtherResources()
        {
            ResourceDictionary resourceDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/WPFControls;component/Resources/AeroTheme.xaml")
            };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            resourceDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/WPFControls;component/Resources/Styles.xaml")
            };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            resourceDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/WPFControls;component/Resources/RadTreeListView.xaml")
            };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            resourceDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/WPFControls;component/Resources/QuickSearch.xaml")
            };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            resourceDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/WPFControls;component/Resources/PartialResources.xaml")
            };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            resourceDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/WPFControls;component/Resources/CollapsiblePanel.xaml")
            };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            resourceDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/WPFControls;component/Resources/ComboBox.xaml")
            };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            resourceDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/WPFControls;component/Resources/ScrollViewer.xaml")
            };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            resourceDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/WPFControls;component/Resources/WaterMark.xaml")
            };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            resourceDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/WPFControls;component/Resources/Scrollbar.xaml")
            };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            resourceDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/WPFControls;component/Resources/TabControl.xaml")
            };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            resourceDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/WPFControls;component/Resources/TaskMenuBar.xaml")
            };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            resourceDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/WPFControls;component/Resources/Expander.xaml")
            };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            // The client templates come last, so their keys take precedence over the same keys in
            // every dictionary added before them.
            resourceDictionary = new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/MiviNorClientUI;component/Resources/DataTemplates.xaml")
            };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
        }
    }
}
