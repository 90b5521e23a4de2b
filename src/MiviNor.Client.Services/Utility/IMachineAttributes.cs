/*
 * Returns machine attribute pairs and reports errors through an out string.
 */
using System.Collections.Generic;

namespace MiviNor.Client.Services.Utility
{
    public interface IMachineAttributes
    {
        Dictionary<string, string> GetAll(out string errorMessages, string hashSaltOpt = null);
    }
}
