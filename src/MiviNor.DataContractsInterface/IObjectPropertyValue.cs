/*
 * One property's value on a database object, keyed by PropertyId, with nullable numeric, string
 * and date slots.
 */
using System;
using MiviNor.Enumerations.Constants;


namespace MiviNor.DataContractsInterface
{
    public interface IObjectPropertyValue :IDatabaseObject
    {
        PropId PropertyId { get; set; }

        decimal? NumericValue { get; set; }

        string StringValue { get; set; }
        DateTime? DateValue { get; set; }
    }
}
