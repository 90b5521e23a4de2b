/*
 * Feed and speed data for one tool: cutter, cartridge and insert object ids, calculation results,
 * object property values and a grooving or cut-off application category.
 */
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IFeedAndSpeedInfo
    {
        long CutterObjectId { get; set;  }
        long CartridgeObjectId { get;set; }
        long InsertObjectId { get; set; }
        CalculationResults Results { get;  set; }
        List<IObjectPropertyValue> ObjectPropertyValues { get; set; }
        GroovingCutoffApplicationCategory GroovingCutoffApplicationCategory {get; set;}
        /// <summary>
        /// Getter-only, so each implementation fixes which property ids stand for the feed minimum,
        /// maximum and default.
        /// </summary>
        PropId FeedMinProperty { get; }
        PropId FeedMaxProperty { get; }
        PropId FeedDefaultProperty { get; }
    }
}
