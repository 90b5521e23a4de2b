/*
 * Keeps an ordered list of property specifications, built from ids, object properties, existing
 * specs or comma-separated text. Its Add, Remove, Upsert and Merge methods return the list itself
 * so calls can be chained. Contains, Upsert and Remove match on the property id alone, while Merge
 * judges duplicates by element equality. Text goes through Parse, which strips whitespace, splits
 * on commas while keeping bracketed groups whole, and hands each piece and the optional cache to
 * the PropertySpec text constructor. The ToString methods turn the list back into id or triplet
 * text.
 */
using System.Collections.Generic;
using System.Linq;

using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using MiviNor.Common.Core;

namespace MiviNor.Common.Property
{
    public class PropertySpecList : List<IPropertySpec>, IPropertySpecList
    {
        #region constructors
        
        public PropertySpecList() : base() { }

        /// <summary>
        /// Copies the other list's entries; nothing is added when AnyOpt reports that it has none.
        /// </summary>
        public PropertySpecList(IPropertySpecList listToCopy) : base()
        {
            if (listToCopy.AnyOpt())
            {
                this.AddRange(listToCopy);
            }
        }
        
        public PropertySpecList(PropId propId) : base()
        {
            this.Add((int)propId);
        }

        public PropertySpecList(int propId) : base()
        {
            this.Add(propId);
        }

        public PropertySpecList(PropertySpec propSpec) : base()
        {
            this.Add(propSpec);
        }

        public PropertySpecList(ObjectProperty prop) : base()
        {
            this.Add(prop.Id);
        }

        /// <summary>
        /// Each id goes through the int Add overload, so every entry is a PropertySpec built from
        /// the id alone.
        /// </summary>
        public PropertySpecList(IEnumerable<int> propertyIds)
        {
            propertyIds.ToList().ForEach(p => this.Add(p));
        }

        public PropertySpecList(IEnumerable<PropId> propertyIds)
        {
            propertyIds.ToList().ForEach(p => this.Add(p));
        }

        /// <summary>
        /// An empty or whitespace-only text yields an empty list; malformed text makes Parse throw
        /// FormatException.
        /// </summary>
        public PropertySpecList(string propertyListCsv, PropertyCache cacheForNamedProperties = null)
        {
            this.Parse(propertyListCsv, cacheForNamedProperties);
        }
        #endregion

        public override string ToString()
        {
            return this.ToCsv();
        }

        /// <summary>
        /// Ids are cast to int before joining, so the text holds numbers rather than enum names.
        /// </summary>
        public string ToStringIdsCsv()
        {
            return this.ToEnumerableIds().ToList().ToCsv();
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
        /// Triplet texts are joined with semicolons rather than commas.
        /// </summary>
        public string ToTripletsSCsv()
        {
            return string.Join(";", this.Select(p => p.ToStringTriplet()));
        }

        public IPropertySpecList Add(PropId propId, int? arraySequence = null, LanguageId? languageIdOpt = null)
        {
            this.Add(new PropertySpec(propId, arraySequence, languageIdOpt));
            return this;
        }

        /// <summary>
        /// Adds the id only when no entry with that id exists, whatever that entry's array sequence
        /// or language, so repeated calls never stack duplicates as Add does.
        /// </summary>
        public PropertySpecList Upsert(PropId propId)
        {
            if (!this.Contains(propId))
            {
                this.Add(new PropertySpec(propId));
            }

            return this;
        }

        public IPropertySpecList Add(int propId)
        {
            this.Add(new PropertySpec(propId));
            return this;
        }

        /// <summary>
        /// The other Add overloads end here; it appends through the base list and returns this list
        /// for chaining.
        /// </summary>
        public PropertySpecList Add(PropertySpec propSpec)
        {
            base.Add(propSpec);

            return this;
        }

        public IPropertySpecList Add(IObjectProperty prop)
        {
            this.Add(new PropertySpec(prop.Id));
            return this;
        }

        public PropertySpecList Add(ObjectProperty prop)
        {
            this.Add(new PropertySpec(prop.Id));
            return this;
        }

        public IPropertySpecList Remove(IObjectProperty prop)
        {
            return (Remove(prop.Id));
        }

        public IPropertySpecList Remove(PropId propId)
        {
            return (this.Remove((int)propId));
        }

        /// <summary>
        /// On a match the element is removed and i steps back, so the entry that shifted into slot
        /// i is checked next; without the decrement, adjacent entries with the same id would be
        /// skipped.
        /// </summary>
        public IPropertySpecList Remove(int propId)
        {
            for (var i = 0; i < this.Count; i++)
            {
                if ((int)this[i].PropertyId == propId)
                {
                    base.Remove(this[i--]);
                }
            }
            return this;
        }

        /// <summary>
        /// Each source element is cast to PropertySpec, so the source must hold only that type. An
        /// element is appended only when List.Contains finds no equal element, so duplicates are
        /// judged by element equality, not by id as in Upsert.
        /// </summary>
        public IPropertySpecList Merge(IPropertySpecList fromPropertySpecList)
        {
            foreach (PropertySpec ps in fromPropertySpecList)
            {
                if (!base.Contains(ps))
                {
                    this.Add(ps);
                }
            }
            return this;
        }

        public PropertySpecList Merge(PropertySpecList fromPropertySpecList)
        {
            // The interface overload returns this list, so the cast yields this same instance.
            return this.Merge((IPropertySpecList)fromPropertySpecList) as PropertySpecList;
        }

        /// <summary>
        /// Both Contains overloads compare PropertyId only, ignoring array sequence and language.
        /// </summary>
        public bool Contains(int propId)
        {
            return this.Any(ps => (int)ps.PropertyId == propId);
        }

        public bool Contains(PropId propId)
        {
            return this.Any(ps => ps.PropertyId == propId);
        }

        /// <summary>
        /// True when at least one given id is present; an empty sequence gives false.
        /// </summary>
        public bool ContainsAny(IEnumerable<PropId> propId)
        {
            return propId.Any(p => this.Contains(p));
        }

        private void Parse(string propertyListCsv, PropertyCache cacheForNamedProperties = null)
        {
            if (string.IsNullOrWhiteSpace(propertyListCsv))
                return;

            // All whitespace is dropped first, so '12, 15' is read as '12,15'.
            propertyListCsv = new string(propertyListCsv.Where(c => !char.IsWhiteSpace(c)).Select(c => c).ToArray());

            // Each pass sets n to the last character of the current piece and nLast to where the
            // next piece starts. For '12,15' the first pass finds the comma at 2, so n is 1 and
            // '12' is taken; nLast skips the comma to 3. The second pass finds no comma, so n
            // becomes 4 and '15' is taken.
            for (int nLast, index = 0; index < propertyListCsv.Length; index = nLast)
            {
                int n;
                // A piece starting with '[' runs through the next ']', so commas inside stay in
                // that piece: '[1,2],3' yields '[1,2]' and '3'.
                if (propertyListCsv[index] == '[')
                {
                    // we are embracing comma separated lists within bracketted lists
                    n = propertyListCsv.IndexOf(']', index);
                    // IndexOf returns -1 when no ']' follows, which is the only way n can fall
                    // below index.
                    if (n < index)
                    {
                        throw new System.FormatException($"Missing close bracket near position {index} in property specification '{propertyListCsv}'.");
                    }
                }
                else
                {
                    // The search starts one past index so the piece's own first character cannot
                    // match. Subtracting one leaves n on the character before the comma, and a
                    // failed search gives -2, which the next check turns into the last index.
                    if (index + 1 < propertyListCsv.Length)
                        n = propertyListCsv.IndexOf(',', index + 1) - 1;
                    else
                        n = index;
                    if (n < 0)
                        n = propertyListCsv.Length - 1;
                    else if (n == index && propertyListCsv[index] == ',')
                    {
                        throw new System.FormatException($"Zero length property found near position {index} in property specification '{propertyListCsv}'.");
                    }
                }

                var ps = new PropertySpec(propertyListCsv.Substring(index, n - index + 1), cacheForNamedProperties);
                this.Add(ps);
                nLast = n + 1;
                // A separating comma is skipped. If nothing or another comma follows it, the next
                // piece would be empty, so '12,' and '12,,15' both throw.
                if (nLast < propertyListCsv.Length && propertyListCsv[nLast] == ',')
                {
                    ++nLast;
                    if (nLast >= propertyListCsv.Length || propertyListCsv[nLast] == ',')
                    {
                        throw new System.FormatException($"Zero length property found near position {nLast} in property specification '{propertyListCsv}'.");
                    }
                }
            }
        }
    }
}
