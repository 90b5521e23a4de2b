/*
 * Holds one brand's support e-mail, support website and application name, which only the
 * constructor sets, so callers can read them but never change them.
 */
using MiviNor.Enumerations;
using Enum = MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Data
{
    /// <summary>
    /// Support contacts and application name for one brand, fixed at construction.
    /// </summary>
    public class BrandSupportInfo : IBrandSupportInfo
    {
        public Enum.Brand Brand { get; private set; }
        public string SupportEmail { get; private set; } 
        public string SupportWebsite { get; private set; }         
        public string ApplicationName { get; private set; }

        /// <summary>
        /// Stores each argument as given without checking for null; appName is kept as
        /// ApplicationName.
        /// </summary>
        public BrandSupportInfo(Enum.Brand brand, string supportEmail, 
            string supportWebsite, string appName)
        {
            Brand = brand;
            SupportEmail = supportEmail;
            SupportWebsite = supportWebsite;
            ApplicationName = appName;
        }
    }
}
