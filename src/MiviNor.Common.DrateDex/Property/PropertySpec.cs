/*
 * Identifies one property value by property id, an optional array sequence and an optional
 * language, and converts between that and text such as "[20001,1,2]". The string constructor
 * accepts ids, or column names when given a PropertyCache, plus L and H as sequence labels.
 * ToString and ToStringTriplet write the numeric form back. Equality and hashing both work on the
 * ToString text, so two specs that print the same are equal.
 */
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using System;
using System.Text;

namespace MiviNor.Common.DrateDex.Property
{
    public class PropertySpec : IPropertySpec, IEquatable<IPropertySpec>
    {
        #region Public Properties

        public PropId PropertyId { get; private set; }

        public int? ArraySequence { get; private set; }

        public LanguageId? LanguageId { get; private set; }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public PropertySpec(PropId propertyId, int? arraySequence = null, LanguageId? languageId = null)
        {
            this.PropertyId = propertyId;
            this.ArraySequence = arraySequence;
            this.LanguageId = languageId;
        }

        public PropertySpec(int propertyId, int? arraySequence = null, LanguageId? languageId = null)
            : this((PropId)propertyId, arraySequence, languageId) { }

        /// <summary>
        /// Parse:
        /// 1, "20001,"
        /// 2, "20001, 1, 2"
        /// 3, "20001, 1, 2"
        /// 4, "20001, 1"
        /// 5, "20001, 2"
        /// 6, "20001, X"
        /// </summary>
        public PropertySpec(string propertySpec, PropertyCache cacheForNamedProperties = null)
        {
            // Only bracket characters at the two ends are removed, and the rest is split on every
            // comma, so "[20001,1,2]" gives the parts "20001", "1" and "2".
            propertySpec = propertySpec.Trim("[]".ToCharArray());

            // Split into 3 parts(propId, arraySeq, langId)
            string[] specArray = propertySpec.Split(new char[] { ',' });

            if (specArray[0].TryParseInvariantInt32(out int propertyId))
            {
                PropertyId = (PropId)propertyId;
            }
            else
            {
                // A non-numeric first part is resolved by column name. This needs
                // cacheForNamedProperties and throws for a name the cache does not hold.
                PropertyId = cacheForNamedProperties.GetPropIdByColName(specArray[0]);
            }

            if (specArray.Length > 1)
            {
                // An empty second part, as in "20001," or "20001,,2", leaves ArraySequence null,
                // while a language may still follow.
                if (!string.IsNullOrEmpty(specArray[1]))
                {
                    // Support for L/H labeling:
                    if (specArray[1].Length == 1)
                    {
                        // A one-letter part maps L to 0 and H to 1, so "[20001,H]" has
                        // ArraySequence 1. Any other value falls through to the integer parse
                        // below.
                        if (specArray[1][0] == 'L')
                        {
                            ArraySequence = 0;
                        }
                        else if (specArray[1][0] == 'H')
                        {
                            ArraySequence = 1;
                        }
                    }

                    // If not assigned (not L/H) default to parsed int
                    if (!ArraySequence.HasValue)
                    {
                        ArraySequence = specArray[1].ParseInvariantInt32();
                    }
                }

                // The language is given by name or by number, as ToStringTriplet writes it.
                if (specArray.Length > 2)
                {
                    LanguageId = CommonParseUtil
                            .NullableEnumFromString<LanguageId>(specArray[2], "LanguageId");
                }
            }
        }

        /// <summary>
        /// Changes the text ToString returns, and with it the hash code, so a spec held as a
        /// dictionary key or set member will no longer be found after this call.
        /// </summary>
        public void OverrideLanguageId(LanguageId languageId)
        {
            this.LanguageId = languageId;
        }

        #region Public Methods

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            
            sb.Append("[");

            sb.Append(this.ToStringTriplet());

            sb.Append("]");

            return sb.ToString();
        }

        public string ToStringTriplet()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append((int)this.PropertyId);

            // With a language but no sequence, an empty slot is kept so the language stays third.
            // Id 20001 with language 2 gives "20001,,2", with sequence 3 as well it gives
            // "20001,3,2", and with neither it gives "20001".
            if (ArraySequence.HasValue)
            {
                sb.Append(",");
                sb.Append(ArraySequence);
            }
            else if (LanguageId.HasValue)
            {
                sb.Append(",");
            }

            if (LanguageId.HasValue)
            {
                sb.Append(",");
                // The language is written as its Int16 number, not its name.
                sb.Append(((Int16)(LanguageId.Value)).ToStringInvariant());
            }

            return sb.ToString();
        }

        #endregion

        #region IEquatable

        public bool Equals(IPropertySpec ps)
        {
            // Compares printed text, so a spec parsed from "[20001,L]" equals new
            // PropertySpec(20001, 0), because both print "[20001,0]". Another IPropertySpec
            // matches only if its ToString uses this same format.
            return ps != null && this.ToString() == ps.ToString();
        }

        public override bool Equals(Object o)
        {
            return this.Equals(o as IPropertySpec);
        }

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        public static bool operator ==(PropertySpec a, PropertySpec b)
        {
            // Null on the left equals only null. Otherwise Equals handles a null right side by
            // returning false.
            if (ReferenceEquals(a, null))
                return ReferenceEquals(b, null);
            return a.Equals(b);
        }

        public static bool operator !=(PropertySpec a, PropertySpec b)
        {
            return !(a == b);
        }

        #endregion
    }
}
