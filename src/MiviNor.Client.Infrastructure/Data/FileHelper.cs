/*
 * Reads a delimited inventory file into line-item view models and writes view models back out as
 * text lines. Both methods report failures through the ref error message instead of throwing; the
 * message is left untouched when nothing goes wrong or when the path is rejected up front.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using MiviNor.Client.Infrastructure.View_Models.Inventory;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.DataContracts.InventoryServices;

using Microsoft.Practices.ObjectBuilder2;

namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    ///  Implements the <see cref="FileHelper"/>
    /// </summary>
    /// <seealso cref="MiviNor.Client.Infrastructure.Data.IFileHelper" /> 
    public class FileHelper : IFileHelper
    {
        /// <summary>
        ///  Reads the inventory file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="delimiter">The delimiter.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <returns>
        ///  List of  inventory lineItems.
        /// </returns>
        public List<InventoryLineItemViewModel> ReadInventoryFile(string filePath, char[]
            delimiter, ref string errorMessage)
        {
            // A blank path or a missing file returns null rather than an empty list, and the error
            // message is not set.
            if (filePath.IsNullOrEmptyOrWhiteSpace())
            {
                return null;
            }

            if (!File.Exists(filePath))
            {
                return null;
            }

            // Counts only the non-blank records, not physical lines, so blank lines do not shift
            // item numbering or the row reported on error.
            var lineNumber = 0;
            List<InventoryLineItemViewModel> inventoryLineItems = new List<InventoryLineItemViewModel>();

            try
            {
                using (var streamReader = new StreamReader(filePath))
                {
                    while (!streamReader.EndOfStream)
                    {
                        var record = streamReader.ReadLine();
                        if (!record.IsNullOrEmptyOrWhiteSpace())
                        {
                            // Columns are taken by position: manufacturer, manufacturer part
                            // number, customer part number, quantity. Missing columns become null
                            // and extra columns are ignored; for example "Acme;P1;;5" split on ';'
                            // gives "Acme", "P1", "" and "5", while "Acme" alone leaves the last
                            // three null.
                            var column = record.Split(delimiter);
                            InventoryLineItem inventoryLineItem = new InventoryLineItem
                            {
                                LineNumber = ++lineNumber,
                                Manufacturer = column.FirstOrDefault()?.Trim(),
                                ManufacturerPartNumber = column.Skip(1)
                                    .FirstOrDefault()
                                    ?.Trim(),
                                CustomerPartNumber = column.Skip(2)
                                    .FirstOrDefault()
                                    ?.Trim(),
                                Quantity = column.Skip(3)
                                    .FirstOrDefault()
                                    ?.Trim()
                            };
                            // The raw record text is passed along with the parsed item.
                            inventoryLineItems.Add(new InventoryLineItemViewModel(inventoryLineItem, record, null));
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                // I/O failures surface the system message directly.
                errorMessage = ex.Message;
            }
            catch (Exception)
            {
                // Any other failure reports the count of records parsed so far together with a
                // support contact, using the localized resource text.
                errorMessage = string.Format(Resource.ErrorWhileReadingFileWithRowNumber, lineNumber,
                    "support@vendor.example");
            }

            // After a caught failure this still returns the items read before the error, so
            // callers must check the error message to tell a partial list from a complete one.
            return inventoryLineItems;
        }

        /// <summary>
        ///  Exports the inventory line items.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="items">The items.</param>
        /// <param name="errorMessage">The error message.</param>
        public void ExportInventoryLineItems(string filePath, IEnumerable<InventoryLineItemViewModel> items, ref string errorMessage)
        {
            // A blank path returns without writing anything or setting the error message.
            if (filePath.IsNullOrEmptyOrWhiteSpace())
            {
                return;
            }

            // The whole output is built in memory first and then written in a single call, so a
            // failure while building leaves any existing file unchanged.
            var sb = new StringBuilder();
            try
            {
                items.ForEach(item => { sb.AppendLine(item.SourceString); });
                File.WriteAllText(filePath, sb.ToString());
            }
            catch (IOException ex)
            {
                errorMessage = ex.Message;
            }
            catch (Exception)
            {
                errorMessage = string.Format(Resource.ErrorWhileExportingFile, "support@vendor.example");
            }
        }
    }
}
