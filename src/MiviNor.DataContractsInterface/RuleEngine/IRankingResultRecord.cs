using System.Collections.Generic;
using System;
using MiviNor.Enumerations.Enum;

namespace MiviNor.DataContractsInterface.RuleEngine
{
    /// <summary>
    /// This class hold information, required to rank the result item and to populate the grid
    /// </summary>
    public interface IRankingResultRecord
    {
        /// <summary>
        /// Type of row source of a result record. For operation searching type will be List in inserts. This appends as 1000th bit, once ranking id is obtained.
        /// </summary>
        List<long> ObjectIds { get; set; }

        /// <summary>
        /// Defines the property values calculated by the engine, if anything else is expected in grid other than ObjectPropValues of the result record.
        /// </summary>
        List<IObjectPropertyValue> CalculatedPropertyValues { get; set; }

        /// <summary>
        /// Ranking score is always calculated and set in the query, however a list of ranking properties used to calculate, could be expected elsewhere.
        /// </summary>
        decimal RankingScore { get; set; }
        /// <summary>
        /// Contains the value of row source brand of a result record
        /// </summary>
        Brand RowSourceBrand { get; set; }
    }
}
