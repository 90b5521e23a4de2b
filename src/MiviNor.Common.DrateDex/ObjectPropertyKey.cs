/*
 * Composite key of object id, property id, and optional sequence and language, built on Tuple so
 * that equality and hashing cover all four values and it can key dictionaries. The constructors
 * accept the last two in either order and also take an int property id, which is cast to PropId
 * without checking that the value is defined. A null sequence and sequence 0 give different keys.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using System;

namespace MiviNor.Common.DrateDex
{
    /// <summary>
    ///     Identifies an object property pair (ObjectId, PropertyId), along with the property value identifiers,
    ///     such as language and sequence, when applicable.
    /// </summary>
    public class ObjectPropertyKey : Tuple<long, PropId, int?, LanguageId?>
    {
        public ObjectPropertyKey(long objectId, PropId propertyId, int? sequence = null, LanguageId? languageId = null)
            : base(objectId, propertyId, sequence, languageId)
        {
        }

        /// <summary>
        /// Same storage as the first constructor; only the parameter order differs, so sequence is
        /// still Item3 and language Item4.
        /// </summary>
        public ObjectPropertyKey(long objectId, PropId propertyId, LanguageId? languageId, int? sequence = null)
            : base(objectId, propertyId, sequence, languageId)
        {
        }

        public ObjectPropertyKey(long objectId, int propertyId, int? sequence = null, LanguageId? languageId = null)
            : base(objectId, (PropId)propertyId, sequence, languageId)
        {
        }

        public ObjectPropertyKey(long objectId, int propertyId, LanguageId? languageId, int? sequence = null)
            : base(objectId, (PropId)propertyId, sequence, languageId)
        {
        }


        public long ObjectId
        {
            get { return Item1; }
        }

        public PropId PropertyId
        {
            get { return Item2; }
        }

        public int? Sequence
        {
            get { return Item3; }
        }

        public LanguageId? LanguageId
        {
            get { return Item4; }
        }
    }
}
