/*
 * Customer part number strings keyed by a long id, for display.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface ICustomerPartNumbersForDisplayOnly
    {
        Dictionary<long, string> CustomerPartNumbers { get; }
    }
}
