/*
 * A composite key of object id, property id, optional sequence and optional language. Because it
 * inherits Tuple's value equality and hashing, it can serve as a dictionary key.
 */
using System;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;

namespace MiviNor.Common
{
	public class ObjectPropertyKey : Tuple<long, PropId, int?, LanguageId?>
	{
		public long ObjectId => Item1;
		public PropId PropertyId => Item2;
		public int? Sequence => Item3;
		public LanguageId? LanguageId => Item4;

		public ObjectPropertyKey(long objectId, PropId propertyId, int? sequence = null, LanguageId? languageId = null) : base(objectId, propertyId, sequence, languageId)
		{ }

		/// <summary>
		/// Lets the language come before the sequence. Every overload still stores the sequence as
		/// Item3 and the language as Item4.
		/// </summary>
		public ObjectPropertyKey(long objectId, PropId propertyId, LanguageId? languageId, int? sequence = null) : base(objectId, propertyId, sequence, languageId)
		{ }

		/// <summary>
		/// Accepts a raw integer and casts it to PropId without checking it.
		/// </summary>
		public ObjectPropertyKey(long objectId, int propertyId, int? sequence = null, LanguageId? languageId = null) : base(objectId, (PropId)propertyId, sequence, languageId)
		{ }

		public ObjectPropertyKey(long objectId, int propertyId, LanguageId? languageId, int? sequence = null) : base(objectId, (PropId) propertyId, sequence, languageId)
		{ }
	}
}
