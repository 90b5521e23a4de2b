/*
 * Requests report downloads from the "/Tool.svc" service and returns each one as a MemoryStream.
 * Each method starts QueryStringBuilder with a null context, adds every value explicitly from its
 * arguments, and calls WebAccessor.Get with a local callback that stays null.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using System;
using System.IO;

namespace MiviNor.Client.Services.Remote
{
    public class ToolServiceClient : ServiceClient, IToolServiceClient
    {
        public ToolServiceClient(IMiviNorClient miviNorClient)
            : base(miviNorClient, "/Tool.svc")
        {
        }

        /// <summary>
        /// Units is converted with ToEnum&lt;Units&gt;, whereas DownLoadNextBestToolGradeReport
        /// falls back to a default. The decimal limits and diameters are handed to their adders
        /// unchanged.
        /// </summary>
        public MemoryStream DownLoadSmartSearchForDrillingReport(string brandList, string units, string materialStandard
            , string materialName, decimal hardnessLowLimit, decimal hardnessHighLimit, string hardnessScale
            , decimal holeDiameter, decimal diameterTolerance, decimal maxHoleDepth, string shankStyle
            , string databaseToken)
        {
            OnResult<MemoryStream> cb = null;

            var unitsEnum = units.ToEnum<Units>();

            // With a null context, nothing from application settings enters the query; only the
            // arguments below form it.
            var queryStringBuilder = new QueryStringBuilder(null)
                .AddBrandList(brandList)
                .AddUnits(unitsEnum)
                .AddMaterialStandard(materialStandard)
                .AddMaterialName(materialName)
                .AddHardnessLowLimit(hardnessLowLimit)
                .AddHardnessHighLimit(hardnessHighLimit)
                .AddHardnessScale(hardnessScale)
                .AddHoleDiameter(holeDiameter)
                .AddDiameterTolerance(diameterTolerance)
                .AddMaxHoleDepth(maxHoleDepth)
                .AddShankStyle(shankStyle)
                .AddDatabaseToken(databaseToken);

            return WebAccessor.Get<MemoryStream>(ServiceName, "DownLoadSmartSearchForDrillingReport", queryStringBuilder.ToString(), cb);
        }

        /// <summary>
        /// applicationSettings supplies only the language here; every other value comes from the
        /// string and decimal arguments.
        /// </summary>
        public MemoryStream DownLoadNextBestToolGradeReport(IApplicationSettings applicationSettings, string orderNumbers, string brandList, string units
            , string materialStandard, string materialName, decimal hardnessLowLimit, decimal hardnessHighLimit, string hardnessScale
            , string databaseAccessToken)
        {
            OnResult<MemoryStream> cb = null;

            // Units.Inch is the fallback when TryParse fails, so "abc" is sent as Inch. This
            // TryParse overload is case-sensitive and also accepts numeric strings, even ones that
            // match no named member.
            var unitsEnum = Units.Inch;
            if (Enum.TryParse(units, out Units unitsTemp))
            {
                unitsEnum = unitsTemp;
            }

            var queryStringBuilder = new QueryStringBuilder(null)
                .AddOrderNumbers(orderNumbers)
                .AddBrandList(brandList)
                .AddUnits(unitsEnum)
                .AddLanguage(applicationSettings.CurrentLanguage)
                .AddMaterialStandard(materialStandard)
                .AddMaterialName(materialName)
                .AddHardnessLowLimit(hardnessLowLimit)
                .AddHardnessHighLimit(hardnessHighLimit)
                .AddHardnessScale(hardnessScale)
                .AddDatabaseToken(databaseAccessToken);

            return WebAccessor.Get<MemoryStream>(ServiceName, "DownLoadNextBestToolGradeReport", queryStringBuilder.ToString(), cb);
        }

        /// <summary>
        /// Only order numbers, brands and the token are added, so this query holds three values.
        /// </summary>
        public MemoryStream DownLoadObsoleteToolStatusReport(string orderNumbers, string brandList, string databaseAccessToken)
        {
            OnResult<MemoryStream> cb = null;

            var queryStringBuilder = new QueryStringBuilder(null)
                .AddOrderNumbers(orderNumbers)
                .AddBrandList(brandList)
                .AddDatabaseToken(databaseAccessToken);

            return WebAccessor.Get<MemoryStream>(ServiceName, "DownLoadObsoleteToolStatusReport", queryStringBuilder.ToString(), cb);
        }
    }
}
