using System;
using System.Security.Cryptography.X509Certificates;
using System.Linq;

namespace MiviNor.Client.Services.Utility
{
    public class SelfSignedCertificateAttributes
    {
        private const int MaxValidDays = 120;

#if DEBUG
        private static readonly bool __isDebug = true;
#else
        private static readonly bool __isDebug = false;
#endif

        public string Subject { get; private set; }
        public string Issuer { get; private set; }
        public string Thumbprint { get; private set; }
        public AllowOn AllowOnMode { get; private set; }
        public DateTime ExpiresOnDate { get; private set; }

        public enum AllowOn { DebugBuildOnly, DebugAndReleaseBuilds }


        public SelfSignedCertificateAttributes(string subject, string issuer, string thumbprint, AllowOn allowOn, DateTime expiresOnDate)
        {
            Subject = subject;
            Issuer = issuer;
            // Added to remove occasional unicode markers (e200e or e200f).
            Thumbprint = thumbprint.Trim('\u200e', '\u200f');
            AllowOnMode = allowOn;
            ExpiresOnDate = expiresOnDate;
        }

        public bool IsMatch(X509Certificate cert)
        {
            switch (AllowOnMode)
            {
                case AllowOn.DebugBuildOnly:
                case AllowOn.DebugAndReleaseBuilds:
                        if (AllowOnMode == AllowOn.DebugBuildOnly && !__isDebug)
                        {
                            return false;
                        }

                        // Validate that the expiration is not too far out.
                        var numValidDays = (ExpiresOnDate.ToUniversalTime() - DateTime.UtcNow).TotalDays;
                        if (numValidDays > MaxValidDays)
                        {
                            throw new Exception(string.Format("Cannot specify a self-signed certificate that is valid for more than {0} days for the current release type.  Certificate {1}.", MaxValidDays, ToString()));
                        }
                        if (numValidDays < 0)
                        {
                            return false;   // Doesn't match an expired certificate. 
                        }

                        bool subjectMatch = Subject.Replace(" ", "").Equals(cert.Subject.Replace(" ", ""), StringComparison.Ordinal);
                        bool issuerMatch = Issuer.Replace(" ", "").Equals(cert.Issuer.Replace(" ", ""), StringComparison.Ordinal);
                        string certThumbprint = string.Join(" ", cert.GetCertHash().Select(h => h.ToString("x2")));
                        bool thumbprintMatch = Thumbprint == certThumbprint;
                        return subjectMatch && issuerMatch && thumbprintMatch;
                
                default:
                    throw new ArgumentOutOfRangeException("AllowOnMode");
            }
        }

        public override string ToString()
        {
            return string.Format("Subject: {0}, Issuer: {1}, UseUntilDate: {2}, AllowOn {3}, Thumbprint: {4}", Subject, Issuer, ExpiresOnDate.ToString(), AllowOnMode, Thumbprint);
        }

    }
}
