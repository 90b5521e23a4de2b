/*
 * Reads an inventory file, split on the given delimiter, into line items and passes an error
 * message back by reference.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.Interface
{
    public interface IFileReader
    {
        List<IInventoryLineItem> ReadInventoryFile(string filePath, char delimiter, ref string errorMessage);
    }
}
