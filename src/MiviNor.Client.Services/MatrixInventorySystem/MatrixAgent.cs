/*
 * Talks to an external inventory executable. One method checks that a path can be run, and the
 * other passes a supplier code and an item code to it and parses the reply into a quantity and
 * last-available text. Results go back in DataOperationResult objects, with resource messages on
 * failure.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using MiviNor.Common.Core;
using ExeUtil = MiviNor.Common.ExeUtil;
using MiviNor.Data;
using MiviNor.Interface;

namespace MiviNor.Client.Services.MatrixInventorySystem
{
    public class MatrixAgent
    {
        public IOperationResult<string> ValidateExePath(string exePath)
        {
            var result = new DataOperationResult<string>();
            // The path is echoed back as the model in every outcome.
            result.Model = exePath;

            if (string.IsNullOrWhiteSpace(exePath))
            {
                result.Message = MiviNor.Common.ClientLocalizableResources.Resource.MatrixInstallationPathEmpty;
                return result;
            }

            if (!File.Exists(exePath))
            {
                result.Message = MiviNor.Common.ClientLocalizableResources.Resource.NotAvailableOnTablet;
                return result;
            }

            try
            {
                // Success means only that the run did not throw; its output is not read.
                ExeUtil.RunExternalExe(exePath, "BXC 0");
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Message = MiviNor.Common.ClientLocalizableResources.Resource.ErrorOnExecuteMatrixExe;
                result.Exception = ex;
                return result;
            }

            return result;
        }


        public IOperationResult<IAvailabilityInfo> GetAvailability(string exePath, string itemCode, string brandSupplierCode)
        {
            var result = new DataOperationResult<IAvailabilityInfo>();

            if (brandSupplierCode.IsNullOrEmptyOrWhiteSpace())
            {
                // Returns null rather than a result object, so callers must check for null before
                // reading Success.
                return null;
            }

            string arguments = string.Format("{0} {1}", brandSupplierCode, itemCode);

            try
            {
                var resultString = ExeUtil.RunExternalExe(exePath, arguments);

                if (!string.IsNullOrEmpty(resultString))
                {
                    var parts = resultString.Split(' ').ToList();

                    if (parts.Count > 1)
                    {
                        double quantity;
                        // Invariant culture with NumberStyles.Number accepts values like
                        // "1,250.5"; unparseable output leaves the result with Success unset and
                        // no message.
                        if (double.TryParse(parts[0], NumberStyles.Number, CultureInfo.InvariantCulture, out quantity))
                        {
                            // Everything after the first space becomes the last-available text,
                            // and the int cast truncates: "12.7 in stock" gives 12 and "in stock".
                            var lastAvailable = resultString.Substring(resultString.IndexOf(' ')).Trim();

                            var resultModel = new AvailabilityInfo((int)quantity, lastAvailable);

                            result.Success = true;
                            result.Model = resultModel;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.Exception = ex;
                result.Message = MiviNor.Common.ClientLocalizableResources.Resource.ErrorWhileGettingAvailability;
            }

            return result;
        }
    }
}
