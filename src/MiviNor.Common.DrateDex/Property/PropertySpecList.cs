/*
 * Holds an ordered list of property specs, each naming a property to request and optionally an
 * array element and a language. A list can be built from ids, property objects, another list, or
 * comma-separated text that Parse splits into tokens. Most Add and Remove overloads return the
 * list itself, so calls can be chained. Every Add overload ends in Add(PropertySpec), which skips
 * a spec the list already contains; only the copy constructor bypasses that check by using
 * AddRange. Lookups and removals by id match on the property id alone, ignoring sequence and
 * language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;

namespace MiviNor.Common.DrateDex.Property
{
    public class PropertySpecList : List<IPropertySpec>, IPropertySpecList
    {
        public PropertySpecList()
        {

        }

        /// <summary>
        /// Copies the source entries as they stand through AddRange, without the duplicate check
        /// that Add applies.
        /// </summary>
        public PropertySpecList(IPropertySpecList listToCopy)
        {
            if (listToCopy.AnyOpt())
                base.AddRange(listToCopy);
        }

        public PropertySpecList(PropId propId)
        {
            Add((int)propId);
        }

        public PropertySpecList(int propId)
        {
            Add(propId);
        }

        public PropertySpecList(PropertySpec propSpec)
        {
            Add(propSpec);
        }

        public PropertySpecList(ObjectProperty prop)
        {
            Add(prop.Id);
        }

        public PropertySpecList(IEnumerable<int> propertyIds)
        {
            propertyIds.ToList().ForEach(p => Add(p));
        }

        public PropertySpecList(IEnumerable<PropId> propertyIds)
        {
            propertyIds.ToList().ForEach(p => Add(p));
        }

        /// <summary>
        /// The cache, when given, is handed to each PropertySpec built from a token of the text.
        /// </summary>
        public PropertySpecList(string propertyListCsv, PropertyCache cacheForNamedProperties = null)
        {
            Parse(propertyListCsv, cacheForNamedProperties);
        }

        public override string ToString()
        {
            return this.ToCsv();
        }
        public string ToStringIdsCsv()
        {
            return ToEnumerableIds().ToList().ToCsv();
        }
        public IEnumerable<int> ToEnumerableIds()
        {
            return this.Select(p => (int)p.PropertyId);
        }

        public IEnumerable<PropId> ToEnumerablePropIds()
        {
            return this.Select(p => p.PropertyId);
        }

        /// <summary>
        /// PropertySpecs are expressed as PropertyID[#SequenceIndex][~LanguageId] triplets, then semicolon-delimited to
        /// allow a single string representation of the PropertySpec list.
        /// </summary>
        public string ToTripletsSCsv()
        {
            return String.Join(";", this.Select(p => p.ToStringTriplet()));
        }

        /// <summary>
        /// This convenience method is equivalent to:
        ///     Add(new PropertySpec(propId, arraySequence, languageIdOpt));
        /// </summary>
        /// <param name="languageIdOpt">Specifies which language to request for the named property</param>
        public IPropertySpecList Add(PropId propId, int? arraySequence = null, LanguageId? languageIdOpt = null)
        {
            Add(new PropertySpec(propId, arraySequence, languageIdOpt));
            return this;
        }

        /// <summary>
        /// This convenience method is equivalent to:
        ///     Add(new PropertySpec(propId));
        /// </summary>
        public IPropertySpecList Add(int propId)
        {
            Add(new PropertySpec(propId));
            return this;
        }

        /// <summary>
        /// Every other Add overload ends here: a spec for which Contains already returns true is
        /// skipped, so adding the same spec again leaves a single entry.
        /// </summary>
        public PropertySpecList Add(PropertySpec propSpec)
        {
            if (!this.Contains(propSpec))
                base.Add(propSpec);
            return this;
        }

        public IPropertySpecList Add(IObjectProperty prop)
        {
            Add(new PropertySpec(prop.Id));
            return this;
        }

        /// <summary>
        /// Adds a given property to this PropertySpecList IFF it is not already contained here.
        /// </summary>
        public PropertySpecList Add(ObjectProperty prop)
        {
            Add(new PropertySpec(prop.Id));
            return this;
        }

        public IPropertySpecList Remove(IObjectProperty prop)
        {
            return Remove(prop.Id);
        }

        public IPropertySpecList Remove(PropId propId)
        {
            return Remove((int)propId);
        }

        /// <summary>
        /// Removes every spec with this id. After each removal the index steps back so that the
        /// element shifted into slot i is checked as well: with ids 5,5,7 and propId 5, both 5s are
        /// removed and 7 stays.
        /// </summary>
        public IPropertySpecList Remove(int propId)
        {
            for (int i = 0; i < Count; i++)
                if ((int)base[i].PropertyId == propId)
                    base.Remove(base[i--]);
            return this;
        }

        /// <summary>
        /// Appends each source spec that is not already present. Every source entry must be a
        /// PropertySpec, because the foreach casts to that type and throws InvalidCastException for
        /// anything else.
        /// </summary>
        public IPropertySpecList Merge(IPropertySpecList fromPropertySpecList)
        {
            if (fromPropertySpecList.AnyOpt())
                foreach (PropertySpec ps in fromPropertySpecList)
                    if (!this.Contains(ps))
                        Add(ps);
            return this;
        }

        public PropertySpecList Merge(PropertySpecList fromPropertySpecList)
        {
            return Merge((IPropertySpecList)fromPropertySpecList) as PropertySpecList;
        }

        /// <summary>
        /// Matches on id only, so a spec with any sequence or language counts as a match.
        /// </summary>
        public bool Contains(int propId)
        {
            return this.Any(ps => (int)ps.PropertyId == propId);
        }

        public bool Contains(PropId propId)
        {
            return this.Any(ps => (ps.PropertyId) == propId);
        }

        public bool ContainsAny(IEnumerable<PropId> propId)
        {
            return propId.Any(p => Contains(p));
        }

        /// <summary>
        /// Changes the language only on specs whose property the cache marks as language-specific;
        /// all other specs keep their language.
        /// </summary>
        public void OverrideLanguageOnPropertySpecs(LanguageId languageId, PropertyCache cacheForProperties)
        {
            this.ForEach(p =>
            {
                if (cacheForProperties.IsLanguageSpecificProperty(p.PropertyId))
                    p.OverrideLanguageId(languageId);
            });
        }

        /// <summary>
        /// Adds one spec per token through Add, so repeated tokens collapse into one entry. A token
        /// is either a bracketed name running to the next ']' or everything up to the next comma.
        /// </summary>
        private void Parse(string propertyListCsv, PropertyCache cacheForNamedProperties = null)
        {
            if (String.IsNullOrWhiteSpace(propertyListCsv))
                return;

            // All whitespace is removed first, so '12, 7' parses like '12,7', and spaces inside a
            // bracketed name are removed too.
            propertyListCsv = new string(propertyListCsv.Where(c => !Char.IsWhiteSpace(c)).Select(c => c).ToArray());

            int startPos;
            for (int i = 0; i < propertyListCsv.Length; i = startPos)
            {
                int endPos;

                // Determine property name or number and extract it from the tokenList
                if (propertyListCsv[i] == '[')
                {
                    endPos = propertyListCsv.IndexOf(']', i);
                    // IndexOf returns -1 when no ']' follows, which is below i and so reports the
                    // missing bracket.
                    if (endPos < i)
                        throw new FormatException("Missing close bracket near position " + i + " in property specification '" + propertyListCsv + "'.");
                }
                else
                {
                    // The token ends just before the next comma. When no comma follows, IndexOf
                    // gives -1, so endPos becomes -2 and is then reset to the last character. A
                    // comma at i followed directly by another comma is an empty token.
                    if ((i + 1) < propertyListCsv.Length)
                        endPos = propertyListCsv.IndexOf(',', i + 1) - 1;
                    else
                        endPos = i;

                    if (endPos < 0)
                        endPos = (propertyListCsv.Length - 1);
                    else if (endPos == i && propertyListCsv[i] == ',')
                        throw new FormatException("Zero length property found near position " + i + " in property specification '" + propertyListCsv + "'.");
                }

                // Trace of 12,[Name],7: at i=0 the next comma is at 2, so endPos is 1 and the
                // token is 12. At i=3 the ']' is found at 8, giving the token [Name]. At i=10 the
                // position is the last character, giving the token 7.
                PropertySpec curSpec = new PropertySpec(propertyListCsv.Substring(i, endPos - i + 1), cacheForNamedProperties);
                Add(curSpec);

                // Steps past the single separating comma. A second comma straight after it is an
                // empty token and throws, while a single trailing comma just ends the loop.
                startPos = endPos + 1;
                if (startPos < propertyListCsv.Length && propertyListCsv[startPos] == ',')
                    if (++startPos < propertyListCsv.Length && propertyListCsv[startPos] == ',')
                        throw new FormatException("Zero length property found near position " + startPos + " in property specification '" + propertyListCsv + "'.");
            }
        }

        /// <summary>
        /// Checks each PropertySpec in this PropertySpecList to see if the corresponding property has a UnitPartnerPropertyId (i.e.,
        /// is a measuring unit for some other property). If this is true, then the corresponding unitPartner is added to this
        /// PropertySpecList unless it is already present in this PropertySpecList.
        /// </summary>
        /// <returns>The number of PropertySpecs appended to this PropertySpecList.</returns>
        public int AppendPartnerPropertiesIfNeeded( PropertyCache propertyCache )
        {
            int originalCount = this.Count();

            // The id set is taken before anything is added and is not updated afterwards. ToList
            // fixes the partner list before any Add, so the list is not changed while it is being
            // enumerated, and partners added here are not checked for partners of their own.
            HashSet<PropId> propertyIdsHash = this.Select( p => p.PropertyId ).ToHashSet();

            // Extract UnitPartnerPropertyIds from this PropertySpecList and add those that are not already present in this PropertySpecList:
            this.Select( p => propertyCache[p.PropertyId].UnitPartnerPropertyId ).Where( up => up.HasValue && !propertyIdsHash.Contains( up.Value ) ).ToList().ForEach( up => Add( up.Value ) );

            // For example, with ids 10 and 20, where 10's partner is 20 and 20's partner is 30,
            // only 30 is added and the method returns 1.
            return this.Count() - originalCount;
        }
    }
}
