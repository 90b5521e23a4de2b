/*
 * Identifies a property by id, optional array sequence and optional language, and converts between
 * that triple and a bracketed text form such as "[12,0,93]". The string constructor parses that
 * form, and ToString writes it back using numeric values only. Equality and hashing both compare
 * the rendered strings, so two specs are equal when they print the same.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using System;
using System.Text;
using MiviNor.Common.Core;

namespace MiviNor.Common.Property
{
    public class PropertySpec : IEquatable<IPropertySpec>, IPropertySpec
    {
        public PropId PropertyId { get; private set; }
        public int? ArraySequence { get; private set; }
        public LanguageId? LanguageId { get; private set; }

        public PropertySpec(PropId propertyId, int? arraySequence = null, LanguageId? languageId = null)
        {
            this.PropertyId = propertyId;
            this.ArraySequence = arraySequence;
            this.LanguageId = languageId;
        }

        public PropertySpec(Int32 propertyId, int? arraySequence = null, LanguageId? languageId = null)
            : this((PropId)propertyId, arraySequence, languageId)
        {
        }

        /// <summary>
        /// The id part may be a number or a column name; a name is resolved through
        /// cacheForNamedProperties, so a non-numeric id needs a cache.
        /// </summary>
        public PropertySpec(string propertySpec, PropertyCache cacheForNamedProperties = null)
        {
            // Trim strips any leading or trailing '[' and ']' characters, so "[5,H]" becomes "5,H"
            // and "[5]" yields only a PropertyId.
            propertySpec = propertySpec.Trim("[]".ToCharArray());
            string[] parts = propertySpec.Split(',');
            int pId;
            if (parts[0].TryParseInvariantInt32(out pId))
                PropertyId = (PropId)pId;
            else
                PropertyId = cacheForNamedProperties.GetPropIdByColName(parts[0]);
            
            // if no comma then this is it
            if (parts.Length > 1)
            {
                // missing arraysequence becomes default, null
                if(!String.IsNullOrEmpty(parts[1]))
                {
                    // check for H / L
                    if(parts[1].Length == 1)
                    {
                        // L maps to 0 and H maps to 1. Any other single character, such as "7",
                        // leaves ArraySequence null, so the check below parses it as an integer.
                        if(parts[1][0] == 'L')
                            this.ArraySequence = 0;
                        else if(parts[1][0] == 'H')
                            this.ArraySequence = 1;
                    }
                    if(this.ArraySequence == null)
                        ArraySequence = parts[1].ParseInvariantInt32();
                }
                // languageID is optional still
                if (parts.Length > 2)
                {
                    // The third part is passed to CommonParseUtil; an empty second part, as in
                    // "5,,93", still reaches this step.
                    LanguageId = CommonParseUtil.NullableEnumFromString<LanguageId>(parts[2], nameof(LanguageId));
                }
            }
        }

        /// <summary>
        /// GetHashCode is derived from ToString, so changing the language also changes the hash
        /// code of an existing instance.
        /// </summary>
        public void OverrideLanguageId(LanguageId languageId)
        {
            this.LanguageId = languageId;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            sb.Append(ToStringTriplet());
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Example: id 2 with language 93 and no sequence gives "2,,93"; id 2 with sequence 3 and
        /// no language gives "2,3". A parsed "[5,L]" reprints as "[5,0]".
        /// </summary>
        public string ToStringTriplet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append((int)PropertyId);
            // if there is no language id and there is an arraysequence then it is a
            // f [2, 3]
            if (ArraySequence != null)
            {
                sb.Append(",");
                sb.Append(ArraySequence);
            }
            // if there is no arraysequence but there is a language it is
            // f [2, ,93]
            else if (LanguageId != null)
                sb.Append(",");
            // if there is a language id add it
            if (LanguageId != null)
            {
                sb.Append(",");
                // The language is written as its Int16 numeric value, not its enum name.
                sb.Append(((Int16)LanguageId.Value).ToStringInvariant());
            }
            return sb.ToString();
        }

        public bool Equals(IPropertySpec ps)
        {
            // The other spec's ToString is compared, so another IPropertySpec type is equal only
            // if it prints the identical bracketed form.
            return ps != null && ToString() == ps.ToString();
        }

        public override bool Equals(object o)
        {
            return Equals(o as IPropertySpec);
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }
}
