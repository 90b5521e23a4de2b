/*
 * Defines a property specification, made of a property id with an optional array sequence and
 * language, and a list of such specs. The list's Add, Remove and Merge methods return an
 * IPropertySpecList, so calls can be chained.
 */
using System;
using System.Collections.Generic;

using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;

namespace MiviNor.DataContractsInterface
{
    public interface IPropertySpec : IEquatable<IPropertySpec>
    {
        PropId PropertyId { get; }
        int? ArraySequence { get; }
        LanguageId? LanguageId { get; }
        bool Equals(IPropertySpec ps);
        string ToString();
        string ToStringTriplet();
        void OverrideLanguageId(LanguageId languageId);
    }
    public interface IPropertySpecList : IList<IPropertySpec>
    {

        /// <summary>
        /// Contains, Add and Remove each have an int overload that takes a raw property id instead
        /// of a PropId.
        /// </summary>
        bool Contains(int propId);

        IPropertySpecList Add(IObjectProperty prop);
        /// <summary>
        /// arraySequence and languageIdOpt default to null, so a PropId on its own is enough.
        /// </summary>
        IPropertySpecList Add(PropId propId, int? arraySequence = null, LanguageId? languageIdOpt = null);
        IPropertySpecList Add(int propId);

        IPropertySpecList Merge(IPropertySpecList fromPropertySpecList);

        IPropertySpecList Remove(IObjectProperty prop);

        IPropertySpecList Remove(PropId propId);
        IPropertySpecList Remove(int propId);

        IEnumerable<int> ToEnumerableIds();

        IEnumerable<PropId> ToEnumerablePropIds();

        string ToString();
        string ToStringIdsCsv();

    }

}
