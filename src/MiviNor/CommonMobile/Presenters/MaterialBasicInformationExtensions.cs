/*
 * Summarises material information per major group, turning each group into a letter and a
 * comma-joined hint listing its material groups.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.CommonMobile.Presenters
{
    public static class MaterialBasicInformationExtensions
    {
        /// <summary>
        /// Always returns null, so callers must handle a null list.
        /// </summary>
        [Obsolete]
        public static List<ISelectable> MaterialsToSelectableValues(this List<IToolMaterial> materials)
        {
            return null;
        }

        public static List<MaterialAggregateInfo> GetAggregateInfo(
            this List<IMaterialBasicInformation> materialInfo)
        {
            // Example: the entries P/P1, P/P2 and M/M1 yield {MainLetter "P", Hint "P1,P2"} and
            // {MainLetter "M", Hint "M1"}, with groups in order of first appearance.
            return materialInfo.GroupBy(x => x.MajorMaterialGroup).Select(x => new MaterialAggregateInfo { MainLetter = x.Key, Hint = string.Join(",", x.Select(z => z.MaterialGroup))}).ToList();
        }

        public class MaterialAggregateInfo
        {
            public string MainLetter { get; set; }

            public string Hint { get; set; }
        }
    }
}
