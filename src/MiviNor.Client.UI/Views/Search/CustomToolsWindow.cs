/*
 * Posts a custom tool request to a configurator site in an embedded web browser and saves the
 * hidden form fields of the page that comes back. Loaded keeps the CustomToolsViewModel, and
 * ContentRendered builds the form post for the production or QA endpoint. The browser's
 * Navigating, Navigated and LoadCompleted events all feed ProcessWebBrowserResponse. When the
 * browser reaches the reserved dummy URL, the fields are written to a cache file, that file is
 * handed to the view model, and the browser is retired.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.Common.Exceptions;
using MiviNor.WPFControls;

namespace MiviNor.Client.UI.Views.Search
{
    /// <summary>
    /// Interaction logic for CustomToolsWindow.xaml
    /// </summary>
    public partial class CustomToolsWindow
    {
        /// <summary>
        /// Group 1 captures the value and group 2 the name of a hidden input tag that spans the
        /// whole outerHTML string; both groups are greedy, so for &lt;INPUT type=hidden value=abc
        /// name=foo&gt; group 1 is "abc " with a trailing space and group 2 is "foo".
        /// </summary>
        private const string Pattern = @"^<INPUT type=hidden value=(.*)name=(.*)>$";
        private readonly Regex _regxPattern = new Regex(Pattern, RegexOptions.Compiled);

        private CustomToolsViewModel _dataSource;

        public CustomToolsWindow()
        {
            InitializeComponent();
            CurrentBrowser.Navigating += CurrentBrowserNavigating;
        }

        // this is required to be able to detect the redirect of the PostData and hence able to process the response
        private void CurrentBrowserNavigating(object sender, NavigatingCancelEventArgs e)
        {
            ProcessWebBrowserResponse(false, e.Uri.ToString());
        }

        private void CustomToolsWindowLoaded(object sender, RoutedEventArgs e)
        {
            // ContentRendered reads this field after Loaded has run; if the data context is not a
            // CustomToolsViewModel, the field stays null and no request is posted.
            _dataSource = DataContext as CustomToolsViewModel;
        }

        private void CustomToolsWindowContentRendered(object sender, EventArgs e)
        {
            if (_dataSource != null)
            {
                // The quantity is set before the request's post body is built.
                _dataSource.CustomToolRequest.Quantity = 10;
                var postData = _dataSource.CustomToolRequest.GetCustomToolWebUrl();
                var url = _dataSource.IsUsingProductionServer()
                    ? "https://configurator-prod.example/WebConf/configuration/startISAConfigAction.do?profileName=ISA_WS&dummy=!?~initialTemplate=ipc_createConfig"
                    : "https://configurator-qa.example/WebConf/configuration/startISAConfigAction.do?profileName=ISA_WS&dummy=!?~initialTemplate=ipc_createConfig";
                var endpointHost = _dataSource.IsUsingProductionServer()
                    ? "Host: configurator-prod.example"
                    : "Host: configurator-qa.example";

                // The body goes out as UTF-8 bytes, while the headers are passed as one string
                // with each header on its own line.
                var PostData = System.Text.Encoding.UTF8.GetBytes(postData);

                var Headers = new StringBuilder();
                Headers.AppendLine("Accept: text/html, application/xhtml+xml, */*");
                Headers.AppendLine("Accept-Language: en-US");
                Headers.AppendLine("Content-Type: application/x-www-form-urlencoded");
                Headers.AppendLine("User-Agent: Mozilla/5.0 (Windows NT 6.3; WOW64; Trident/7.0; rv:11.0) like Gecko");
                Headers.AppendLine("Accept-Encoding: gzip, deflate");
                // The Host header comes from the same production check as the URL, so both name
                // the same server.
                Headers.AppendLine(endpointHost);
                Headers.AppendLine("Content-Length: " + postData.Length.ToStringInvariant());
                Headers.AppendLine("DNT: 1");
                Headers.AppendLine("Connection: Keep-Alive");
                Headers.AppendLine("Cache-Control: no-cache");

                CurrentBrowser.Navigate(url, null, PostData, Headers.ToString());
            }
        }

        private void CurrentBrowserLoadCompleted(object sender, NavigationEventArgs e)
        {
            ProcessWebBrowserResponse(true, e.Uri.ToString());
        }

        private void CurrentBrowserNavigated(object sender, NavigationEventArgs e)
        {
            ProcessWebBrowserResponse(false, e.Uri.ToString());
        }

        private void ProcessWebBrowserResponse(bool isFromLoadCompleted, string url)
        {
            if (_dataSource != null)
            {
                // Every browser event clears the busy flag, including events for intermediate
                // pages.
                _dataSource.IsBusy = false;
            }

            // this is a redirect to the reserved URI in MiviNor Cloud API for Dummy Search
            // and which in turn reads this from the same request context
            if (url == "http://localhost:53905/MiviNorDummy")
            {
                // OutputResponseDocumentContent writes its log and response copies into this same
                // folder, so it has to exist before that call.
                var outDirectory = Path.Combine(CommonUtil.GetCachePath(), "2.4.1.1", "24HourCache");
                if (!Directory.Exists(outDirectory))
                {
                    Directory.CreateDirectory(outDirectory);
                }
                var outfile = Path.Combine(outDirectory, "VcDataSrc_" + Guid.NewGuid().ToString("N") + ".txt");

                var dataSource = DataContext as CustomToolsViewModel;
                if (dataSource != null)
                {
                    // The file is submitted only if at least one hidden field was written and no
                    // exception occurred; otherwise the view model shows a localized error.
                    if (OutputResponseDocumentContent(outfile, isFromLoadCompleted))
                    {
                        dataSource.SubmitCustomToolRequestAsync(outfile);
                    }
                    else
                    {
                        // handle case where it does not work
                        dataSource.ErrorMessage = Common.ClientLocalizableResources.Resource.ErrorWhileGettingVCData;
                    }
                    // Once the reserved URL is reached, the browser is hidden and disposed whether
                    // or not the dump succeeded.
                    CurrentBrowser.Visibility = System.Windows.Visibility.Hidden;
                    CurrentBrowser.Dispose();
                }
            }
            else
            {
                CurrentBrowser.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private bool OutputResponseDocumentContent(string outputFilePath, bool isFromLoadCompleted)
        {
            var retVal = false;
            var allTags = ((mshtml.IHTMLDocument2)CurrentBrowser.Document).all;
            // Only the first element whose markup starts with <html>, compared without regard to
            // case, is copied to the browser response file.
            var fakeIsFirstTagAlreadyOutputted = false; // main reason is for fake-dummy url processing
            try
            {
                var outDirectory = Path.Combine(CommonUtil.GetCachePath(), "2.4.1.1", "24HourCache");
                var fileName = Path.GetFileNameWithoutExtension(outputFilePath);
                var excpetionFileName = isFromLoadCompleted
                    ? "ExceptionFile_LoadC_" + fileName + ".txt"
                    : "ExceptionFile_Navigated_" + fileName + ".txt";
                var excpetionFilePath = Path.Combine(outDirectory, excpetionFileName);
                var browserOutputName = isFromLoadCompleted
                    ? "BrowserResponse_LoadC_" + fileName + ".txt"
                    : "BrowserResponse_Navigated_" + fileName + ".txt";
                var browserOutputPath = Path.Combine(outDirectory, browserOutputName);

                // Three Unicode files are opened, each one overwritten if it already exists: an
                // exception log, a copy of the page's html element, and the name=value output that
                // is later submitted.
                using (var exceptionTxtFile = new StreamWriter(excpetionFilePath, false, Encoding.Unicode))
                using (var htmlTxtFile = new StreamWriter(browserOutputPath, false, Encoding.Unicode))
                using (var writer = new StreamWriter(outputFilePath, false, Encoding.Unicode))
                {
                    try
                    {
                        foreach (mshtml.IHTMLElement element in allTags)
                        {
                            var outerHTML = element.outerHTML;
                            if (outerHTML == null) continue;

                            if (outerHTML.StartsWith("<html>", true, CultureInfo.InvariantCulture) && !fakeIsFirstTagAlreadyOutputted)
                            {
                                htmlTxtFile.WriteLine(outerHTML);
                                fakeIsFirstTagAlreadyOutputted = true;
                            }

                            // match will always be 1 due to this being hidden fields
                            var matchCollection = _regxPattern.Matches(outerHTML);
                            if (matchCollection.Count > 0)
                            {
                                // The name is trimmed, and then the whole line is trimmed, so the
                                // example tag gives foo=abc.
                                writer.WriteLine(string.Format("{0}={1}", matchCollection[0].Groups["2"].Value.Trim(), matchCollection[0].Groups["1"].Value).Trim());
                                retVal = true;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // An exception during the walk is logged with a timestamp and marks the
                        // dump as failed, but any lines already written stay in the output file.
                        exceptionTxtFile.WriteLine(DateTime.Now + ":     " + exception.ExpandedMessage(true));
                        retVal = false;
                    }
                }

                if (retVal)
                {
                    // The exception log is removed only on success, so after a failure it remains
                    // beside the response copy.
                    if (File.Exists(excpetionFilePath))
                    {
                        File.Delete(excpetionFilePath);
                    }
                }
            }
            catch (Exception) { retVal = false; }
            
            // A failure while building the paths or opening the files is caught and reported as
            // false.
            return retVal;
        }
    }
}
