/*
 * Registers a server certificate validation callback once per process. The callback accepts any
 * certificate with no SSL policy errors; otherwise it accepts only a certificate that matches an
 * entry in a fixed list of known self-signed certificates. The static field initializer builds the
 * only instance, and its constructor adds the callback to ServicePointManager, which applies
 * process-wide. InitIfNeeded exists to force that initialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace MiviNor.Client.Services.Utility
{
    public class SelfSignedCertificateValidator
    {
        private readonly List<SelfSignedCertificateAttributes> __knownSelfSignedCertificates =
            new List<SelfSignedCertificateAttributes>
                {
                    new SelfSignedCertificateAttributes(
                        "CN = dev-workstation.corp.example",
                        "CN = dev-workstation.corp.example",
                        "b6 ee 16 37 5a d8 e5 1e 42 48 85 09 24 9b d6 d2 58 23 a8 d4",
                        SelfSignedCertificateAttributes.AllowOn.DebugBuildOnly,
                        new DateTime(2013, 12, 14)),

                    new SelfSignedCertificateAttributes(
                        "CN = prod-server.corp.example",
                        "CN = prod-server.corp.example",
                        "e8 47 17 9d 63 c1 f0 d0 3a 74 44 16 c4 f1 a7 9d 4f ba d1 bd",
                        SelfSignedCertificateAttributes.AllowOn.DebugBuildOnly,
                        new DateTime(2013, 07, 01))
                };

        private SelfSignedCertificateValidator()
        {
            lock (this)
            {
                // When the static initializer runs this constructor, __singleton is not yet
                // assigned, so the check passes for that first construction.
                if (__singleton != null)
                    throw new Exception("Only a single instance can be instanciated.");

                ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertficate;
            }
        }

        private static SelfSignedCertificateValidator __singleton = new SelfSignedCertificateValidator();

        private bool ValidateServerCertficate(object sender,
                                              X509Certificate cert,
                                              X509Chain chain,
                                              SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;

            // SelfSignedCertificateAttributes.IsMatch decides whether an entry matches the
            // certificate, including how its build restriction applies.
            return __knownSelfSignedCertificates.Any(c => c.IsMatch(cert));
        }

        public static void InitIfNeeded()
        {
            // Touching the static field triggers the type's static initialization, which builds
            // the instance and registers the callback. Later calls do nothing more.
            __singleton.GetHashCode();
        }
    }
}
