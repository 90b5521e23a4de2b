/*
 * Drives an embedded browser through a custom-tool configuration form and collects the form's
 * hidden fields. OnWindowStarted stores the view model and posts the tool request to the
 * production or QA configuration server, using the abstract CurrentBrowserNavigate. OnPageLoaded
 * clears the busy flag and shows the browser. InterceptAndSendForm reads the page's elements
 * through GetHtmlElements, writes each hidden input as a name=value line to a file in the 24-hour
 * cache, and hands that file to the view model or reports an error. OnWindowStarted must run
 * first, because the later steps do nothing useful without a stored view model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Exceptions;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.UI.Shared
{
    public abstract class CustomToolsWindow
    {
        /// <summary>
        /// Matches an element string that is exactly one hidden input tag, capturing its name as
        /// group 1 and its value as group 2. Tags with other attribute order or extra attributes do
        /// not match.
        /// </summary>
        private const string Pattern = "^<input type=\"hidden\" name=\"(.*)\" value=\"(.*)\">$";
        private CustomToolsViewModel _dataSource;

        public const string DummyUrl = "http://localhost:53905/MiviNorDummy";
        /// <summary>
        /// Subclasses perform the actual browser navigation with the given POST body and extra
        /// header block.
        /// </summary>
        protected abstract void CurrentBrowserNavigate(string url, string targetFrameName, byte[] postData, string additinalHeaders);
        
		
        /// <summary>
        /// Subclasses return the current page's element markup, one string per element. Null
        /// entries are skipped.
        /// </summary>
        protected abstract Task<IEnumerable<string>> GetHtmlElements();

        private void CustomToolsWindowContentRendered(object sender, EventArgs e)
        {
            if (_dataSource != null)
            {
                // Quantities is replaced with a single zero before the request text is built from
                // it.
                _dataSource.CustomToolRequest.Quantities = new List<int> { 0 };
                var headers = _dataSource.CustomToolRequest.GetCustomToolWebUrl();
                // The target URL and the Host header are chosen together, so both always point at
                // the same server.
                var targetUrl =  _dataSource.IsUsingProductionServer() ? "https://config-prod.example/WebConf/configuration/startISAConfigAction.do?profileName=ISA_WS&dummy=!?~initialTemplate=ipc_createConfig" :
                                                                        "https://config-qa.example/WebConf/configuration/startISAConfigAction.do?profileName=ISA_WS&dummy=!?~initialTemplate=ipc_createConfig";
                var host = _dataSource.IsUsingProductionServer() ? "Host: config-prod.example" : "Host: config-qa.example";

                // The request text is sent as a UTF-8 form-encoded POST body.
                var postData = Encoding.UTF8.GetBytes(headers);
                var additinalHeaders = new StringBuilder();
                additinalHeaders.AppendLine("Accept: text/html, application/xhtml+xml, */*");
                additinalHeaders.AppendLine("Accept-Language: en-US");
                additinalHeaders.AppendLine("Content-Type: application/x-www-form-urlencoded");
                additinalHeaders.AppendLine("User-Agent: Mozilla/5.0 (Windows NT 6.3; WOW64; Trident/7.0; rv:11.0) like Gecko");
                additinalHeaders.AppendLine("Accept-Encoding: gzip, deflate");
                additinalHeaders.AppendLine(host);
                additinalHeaders.AppendLine("Content-Length: " + headers.Length.ToStringInvariant());
                additinalHeaders.AppendLine("DNT: 1");
                additinalHeaders.AppendLine("Connection: Keep-Alive");
                additinalHeaders.AppendLine("Cache-Control: no-cache");
                CurrentBrowserNavigate(targetUrl, null, postData, additinalHeaders.ToString());
            }
        }

        /// <summary>
        /// Returns true when at least one hidden input was written to outputFilePath and no
        /// exception occurred. The error file is always created. Enumeration failures are logged to
        /// it with a timestamp, and it is deleted only on success, so a failed attempt leaves its
        /// log in the cache.
        /// </summary>
        private async Task<bool> OutputResponseDocumentContent(string outputFilePath, bool isFromLoadCompleted)
        {
            var retVal = false;
            try
            {
                string documentData24Cache = Path.Combine(CommonUtil.GetCachePath(), "3.5.1.1", "24HourCache");
                var outputFileName = Path.GetFileNameWithoutExtension(outputFilePath);
                // The file name records whether the call came from load-completed or navigated
                // handling, so the two cases leave separate error logs.
                var errorFileName = isFromLoadCompleted ? "ExceptionFile_LoadC_" + outputFileName + ".txt" :
                                                                                    "ExceptionFile_Navigated_" + outputFileName + ".txt";
                var errorFilePath = Path.Combine(documentData24Cache, errorFileName);

                using (var errorFileWriter = new StreamWriter(errorFilePath, false, Encoding.Unicode))
                using (var sw = new StreamWriter(outputFilePath, false, Encoding.Unicode))
                {
                    try
                    {
                        foreach (var element in await GetHtmlElements())
                        {
                            if (element != null)
                            {
                                var match = _regxPattern.Matches(element);
                                if (match.Count > 0)
                                {
                                    // Given name="a" and value="b", this writes a=b. The name is
                                    // trimmed, and the whole line is trimmed again.
                                    sw.WriteLine(string.Format("{0}={1}", match[0].Groups["1"].Value.Trim(), match[0].Groups["2"].Value).Trim());
                                    retVal = true;
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        errorFileWriter.WriteLine(DateTime.Now.ToString() + ":     " + exc.ExpandedMessage(true, false));
                        retVal = false;
                    }
                }

                if (retVal && File.Exists(errorFilePath))
                {
                    File.Delete(errorFilePath);
                }
            }
            catch (Exception)
            {
                // Failures outside enumeration, such as being unable to create either file, also
                // give false, with no log.
                retVal = false;
            }

            return retVal;
        }
        protected virtual void CurrentBrowserHideAndDispose()
        {
        }

        protected virtual void CurrentBrowserShow()
        {
        }
        protected virtual void OnParseException(Exception exception)
        {
        }

        /// <summary>
        /// Stores the view model and immediately issues the configuration request.
        /// </summary>
        public void OnWindowStarted(CustomToolsViewModel dataSource)
        {
            _dataSource = dataSource;
            CustomToolsWindowContentRendered(null, null);
        }
        
        /// <summary>
        /// Also shows the browser when no view model is stored.
        /// </summary>
        public void OnPageLoaded()
        {
            if (_dataSource != null)
            {
                 _dataSource.IsBusy = false;
            }
            CurrentBrowserShow();
        }

        readonly Regex _regxPattern = new Regex(Pattern, RegexOptions.Compiled);

        /// <summary>
        /// Async void, so callers cannot await it and exceptions are not returned to them. The
        /// browser is hidden and disposed after either outcome, but not on the early return below.
        /// </summary>
        public async void InterceptAndSendForm()
        {

            var documentData24Cache = Path.Combine(CommonUtil.GetCachePath(), "3.5.1.1", "24HourCache");

            if (!Directory.Exists(documentData24Cache))
            {
                // The cache folder is created before any file is opened in it, so both
                // StreamWriters can create their files.
                Directory.CreateDirectory(documentData24Cache);
            }

            // A GUID in "N" format, 32 hex digits without hyphens, keeps each output file name
            // unique.
            var outputFilePath = Path.Combine(documentData24Cache, "VcDataSrc_" + Guid.NewGuid().ToString("N") + ".txt");
            // Reading the field once into a local keeps the rest of this method on one view model,
            // even if OnWindowStarted replaces it during the await.
            var dataSource = _dataSource;
            if (dataSource == null)
            {
                return;
            }

            if (await OutputResponseDocumentContent(outputFilePath, false))
            {
                dataSource.SubmitCustomToolRequestAsync(outputFilePath);
            }
            else
            {
                // With no hidden fields or a failure, the view model gets a localized error
                // message instead of a submission.
                dataSource.ErrorMessage = ClientLocalizableResources.Resource.ErrorWhileGettingVCData;
            }

            CurrentBrowserHideAndDispose();
        }
    }
}
