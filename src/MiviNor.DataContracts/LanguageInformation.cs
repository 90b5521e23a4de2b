/*
 * Describes one language by its LanguageId, ISO two-letter code, English and native names, and two
 * culture names.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Oav;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class LanguageInformation : ILanguageInformation
    {
        /// <summary>
        /// The language goes over the wire as this private short. The Language property casts it to
        /// and from LanguageId, so the message carries the number rather than the enum name.
        /// </summary>
        [DataMember]
        private short _language;

        public LanguageId Language
        {
            get
            {
                return (LanguageId) this._language;
            }

            set
            {
                this._language = (short) value;
            }
        }

        [DataMember]
        public string TwoLetterISOLanguageName { get; set; }

        [DataMember]
        public string EnglishCaptionName { get; set; }

        [DataMember]
        public string NativeName { get; set; }

        [DataMember]
        public string CultureInfoName { get; set; }

        [DataMember]
        public string ModernCultureInfoName { get; set; }
    }
}
