/*
 * Reports an installer run to Google Analytics from command-line arguments. Main reads nine
 * positional arguments and picks a tracking id from the first one. It then sends two GET requests
 * to the collect endpoint: a pageview followed by an event. Both requests share one random client
 * id, so they count as the same visitor. Each URL is built by replacing numbered placeholders in a
 * template string, and GenerateCacheBuster supplies a fresh z value for each request.
 */
using System;
using System.Net;

namespace InstallerAnalyticsLight
{
    class Program
    {
        static void Main(string[] args)
        {
            // Any exception from argument handling or either web request is caught and discarded
            // by the empty handler, so the program ends without output.
            try
            {
                // With eight or fewer arguments nothing is sent. The positions are Environment,
                // OperatingSystem, Type, Category, Subcategory, Language, License, Edition and
                // Version.
                if (args.Length > 8)
                {
                    var Environment = args[0];
                    var OperatingSystem = args[1];
                    var Type = args[2];
                    var Category = args[3];
                    var Subcategory = args[4];
                    var Language = args[5];
                    var License = args[6];
                    var Edition = args[7];
                    var Version = "";
                    if (args.Length > 8)
                    {
                        Version = args[8];
                    }

                    var TrackingId = "";
                    // Matching is exact and case-sensitive. Any other environment leaves
                    // TrackingId empty, which skips both requests below.
                    if (Environment == "Build")
                    {
                        TrackingId = "UA-BUILD-TRACKING-ID";
                    }
                    else if (Environment == "Stage")
                    {
                        TrackingId = "UA-STAGE-TRACKING-ID";
                    }
                    else if (Environment == "Production")
                    {
                        TrackingId = "UA-PRODUCTION-TRACKING-ID";
                    }

                    if (TrackingId != "")
                    {
                        var ClientId = System.Guid.NewGuid().ToString();
                        var RandomCode = GenerateCacheBuster();
                        // Each Replace targets one complete token, so replacing "{1}" does not
                        // touch "{10}" because the characters after the 1 differ.
                        var Url = "http://www.google-analytics.com/collect?v=1&tid={0}&cid={1}&t=pageview&uid=123456&ul={2}&dl={3}&dh=RentaFen&dt={4}&cd1={5}&cd2={6}&cd3={8}&cd4={9}&cd5={10}&z={7}&";

                        Url = Url.Replace("{0}", TrackingId);
                        Url = Url.Replace("{1}", ClientId);
                        Url = Url.Replace("{2}", Language);
                        Url = Url.Replace("{3}", OperatingSystem);
                        Url = Url.Replace("{4}", Type);
                        Url = Url.Replace("{5}", Category);
                        Url = Url.Replace("{6}", Subcategory);
                        Url = Url.Replace("{7}", RandomCode);
                        Url = Url.Replace("{8}", License);
                        Url = Url.Replace("{9}", Edition);
                        // When Version is empty, the "{10}" text stays in the URL unchanged.
                        if (!string.IsNullOrEmpty(Version))
                        {
                            Url = Url.Replace("{10}", Version);
                        }

                        var Request = WebRequest.Create(Url);
                        // The request goes out when GetResponse runs, and its response is never
                        // read.
                        var Response = Request.GetResponse();

                        // The second request gets its own z value.
                        RandomCode = GenerateCacheBuster();


                        // In the event, Type becomes the category, OperatingSystem the action and
                        // Subcategory the label. Category fills dl, dt and cd1.
                        var Url2 = "http://www.google-analytics.com/collect?v=1&tid={0}&cid={1}&t=event&ec={4}&ea={3}&el={6}&ev=0&uid=123456&ul={2}&dl={12}&dh=RentaFen&dt={5}&cd1={8}&cd2={9}&cd3={10}&cd4={11}&cd5={13}&z={7}&";
                        
                        Url2 = Url2.Replace("{0}", TrackingId);
                        Url2 = Url2.Replace("{1}", ClientId);
                        Url2 = Url2.Replace("{2}", Language);
                        Url2 = Url2.Replace("{3}", OperatingSystem);
                        Url2 = Url2.Replace("{4}", Type);
                        Url2 = Url2.Replace("{5}", Category);
                        Url2 = Url2.Replace("{6}", Subcategory);
                        Url2 = Url2.Replace("{7}", RandomCode);
                        Url2 = Url2.Replace("{8}", Category);
                        Url2 = Url2.Replace("{9}", Subcategory);
                        Url2 = Url2.Replace("{10}", License);
                        Url2 = Url2.Replace("{11}", Edition);
                        Url2 = Url2.Replace("{12}", Category);
                        if (!string.IsNullOrEmpty(Version))
                        {
                            Url2 = Url2.Replace("{13}", Version);
                        }

                        var Request2 = WebRequest.Create(Url2);
                        var Response2 = Request2.GetResponse();
                    }
                }
            }
            catch (Exception exception)
            {

            }
        }

        /// <summary>
        /// Seeds Random with the tick count cast to int and returns a nine-digit number from
        /// 100000000 to 999999998, since Next excludes its upper bound.
        /// </summary>
        private static string GenerateCacheBuster()
        {
            return new Random((int)DateTime.UtcNow.Ticks).Next(100000000, 999999999).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
