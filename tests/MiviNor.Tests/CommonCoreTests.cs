/*
 * Pins the behaviour of the shared core helpers: data-contract serialization through gzip and
 * Base64, stream decoding, Content-Disposition file names, gzip response decompression, error
 * handling on the HttpClient-backed request path, boolean parsing, UI-culture language detection
 * and the thread-safe list. Each test builds its input inline and asserts on the helper's output.
 * Two tests change process-wide state: one swaps the static client factory and one sets the
 * current UI culture. Both save the old value first and put it back in a finally block, so later
 * tests see the usual setup.
 */
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Text;
using MiviNor.Client.Services.Remote;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Serialization;
using MiviNor.Common.Core.ThreadSafeCollections;
using Xunit;

namespace MiviNor.Tests
{
    public class CommonCoreTests
    {
        [Fact]
        public void CompressedDataContractRoundTripsThroughBase64()
        {
            // Two entries, so the round trip shows that more than one key survives; Assert.Equal
            // then compares the entries of both dictionaries.
            var value = new Dictionary<string, int> { { "Ecd", 7 }, { "Fenvito", 12 } };

            var base64 = SerializeUtil.SerializeToCompressedBase64StringUsingDataContract(value);
            var read = DeserializeUtil.DeserializeFromBase64StringCompressedDataContract<Dictionary<string, int>>(base64);

            // The Base64 text is decoded back to bytes and checked for the gzip signature, which
            // shows that the compressed form, not plain XML, is what got encoded.
            Assert.True(DeserializeUtil.IsGzipByteArray(Convert.FromBase64String(base64)));
            Assert.Equal(value, read);
        }

        [Fact]
        public void StreamToStringUnpacksGzipAndReadsPlainTextAsIs()
        {
            // The text holds a non-ASCII letter, so the check also covers that the UTF-8 bytes
            // come back unchanged after compression and decoding.
            var zipped = SerializeUtil.CompressGzip(SerializeUtil.StringToUtf8Stream("<Job>Fräsen</Job>"));

            Assert.Equal("<Job>Fräsen</Job>", DeserializeUtil.StreamToString(zipped));
            // Uncompressed input must come back as is, so StreamToString has to tell gzip bytes
            // from plain ones rather than always unpacking.
            Assert.Equal("plain", DeserializeUtil.StreamToString(SerializeUtil.StringToUtf8Stream("plain")));
        }

        [Fact]
        public void DownloadFileNameIsReadWhenTheHeaderCarriesBothFilenameForms()
        {
            // The header carries both the quoted filename and the filename* form. The expected
            // name has %20 turned into a space, so the result is percent-decoded.
            Assert.Equal("Job report.xlsx", DeserializeUtil.ExtractFileNameFromContentDispositionHeader(
                "attachment; filename=\"Job%20report.xlsx\"; filename*=UTF-8''Job%20report.xlsx"));
        }

        [Fact]
        public void GzipEncodedResponseBodyIsDecompressed()
        {
            // leaveOpen keeps the MemoryStream usable after the GZipStream is disposed. Disposing
            // is what writes the gzip footer, so ToArray is only called after the using block.
            var gz = new MemoryStream();
            using (var zip = new GZipStream(gz, CompressionMode.Compress, leaveOpen: true))
                zip.Write(Encoding.UTF8.GetBytes("{\"ok\":true}"));
            var content = new ByteArrayContent(gz.ToArray());
            // Marks the body as gzip-encoded, which is the case in which the helper is expected to
            // unpack it.
            content.Headers.ContentEncoding.Add("gzip");
            var response = new HttpResponseMessage(HttpStatusCode.OK) { Content = content };

            using (var stream = CompressionHelper.DecompressResponseStreamIfNeeded(new HttpResponseMessageWrapper(response)))
                Assert.Equal("{\"ok\":true}", new StreamReader(stream).ReadToEnd());
        }

        private class FixedResponseHandler : HttpMessageHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.InternalServerError)
                {
                    Content = new StringContent("<Fault>session expired</Fault>")
                });
            }
        }

        [Fact]
        public void ServerErrorThrowsWebExceptionWithReadableBody()
        {
            // The factory is static and shared by every caller, so its current value is kept here
            // and restored in finally even when an assertion fails.
            var factory = HttpClientWebHandler.HttpClientFactoryFunction;
            // Every HttpClient the handler creates now answers with the fixed 500 response; the
            // lambda ignores its argument.
            HttpClientWebHandler.HttpClientFactoryFunction = ms => new HttpClient(new FixedResponseHandler());
            try
            {
                var request = new HttpWebRequestPortable("http://localhost/Base.svc/GetJobs") { Timeout = 4321 };

                var ex = Assert.Throws<WebException>(() => HttpClientWebHandler.GetResponseSync(request));

                // The error response is expected on a MobileWebException nested as the inner
                // exception. Its status and body must still be readable after the throw.
                var response = Assert.IsType<MobileWebException>(ex.InnerException).Response;
                Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
                Assert.Equal("<Fault>session expired</Fault>", new StreamReader(response.GetResponseStream()).ReadToEnd());
            }
            finally
            {
                HttpClientWebHandler.HttpClientFactoryFunction = factory;
            }
        }

        [Fact]
        public void ParseBooleanAcceptsItsWordListAndRejectsOthers()
        {
            // Surrounding spaces are ignored and the word is matched regardless of case; a letter
            // in single quotes is accepted too.
            Assert.True(CommonParseUtil.ParseBoolean(" Pass ", null));
            Assert.False(CommonParseUtil.ParseBoolean("'n'", null));
            // Blank input returns the second argument. An unknown word such as maybe still throws,
            // so the fallback covers only blank input, not unrecognised words.
            Assert.True(CommonParseUtil.ParseBoolean("  ", true));
            Assert.Throws<ArgumentOutOfRangeException>(() => CommonParseUtil.ParseBoolean("maybe", true));
        }

        [Fact]
        public void DanishUiCultureIsDetectedAsDanish()
        {
            // CurrentUICulture is set per thread, so it is saved and restored to keep other tests
            // on this thread unaffected.
            var culture = System.Globalization.CultureInfo.CurrentUICulture;
            System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("da-DK");
            try
            {
                // Only the UI culture is switched, so the expected Danish result shows that the
                // language comes from CurrentUICulture.
                Assert.Equal(MiviNor.Enumerations.Oav.LanguageId.Danish, CommonUtil.GetLanguageIdForCurrentCulture());
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void ListThreadSafeCanBeChangedWhileBeingWalked()
        {
            var tasks = new ListThreadSafe<int> { 1, 2, 3 };

            // A plain List<T> would throw when removed from inside its own foreach. Here the walk
            // must finish and leave the list empty.
            foreach (var task in tasks)
                tasks.Remove(task);

            Assert.Empty(tasks);
        }

        [Fact]
        public void ListThreadSafeKeepsEveryItemAddedFromManyThreads()
        {
            var list = new ListThreadSafe<int>();

            // 20000 concurrent Adds; a lost update would show up as a lower Count or a missing
            // number.
            Parallel.For(0, 20000, i => list.Add(i));

            Assert.Equal(20000, list.Count);
            // Sorted first because the order in which threads insert is not fixed.
            Assert.Equal(Enumerable.Range(0, 20000), list.OrderBy(i => i));
        }
    }
}
