/*
 * Value holder for a property option: a nullable number, a string, a description and an
 * ImageSize-keyed map of ints, all assigned once in the constructor and exposed read-only, with
 * the map stored by reference.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Pub;
using System.Collections.Generic;

namespace MiviNor.Data
{
    public class PropertyValueInformationBase : IPropertyValueInformationBase
    {
        public decimal? NumericValue { get; private set; }

        public string StringValue { get; private set; }

        public string Description { get; private set; }

        public Dictionary<ImageSize, int> Images { get; private set; }

        public PropertyValueInformationBase(decimal? numericValue, string stringValue, string description, Dictionary<ImageSize, int> images)
        {
            this.Images = images;
            this.Description = description;
            this.StringValue = stringValue;
            this.NumericValue = numericValue;
        }
    }
}
