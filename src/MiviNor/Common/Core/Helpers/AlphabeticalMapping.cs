/*
 * Holds a group of items of type T under a shared first-letter key.
 */
#region using
using System.Collections.Generic;

#endregion

namespace MiviNor.Common.Core.Helpers
{
    public class AlphabeticalMapping<T>
    {
        public string FirstLetter { get; set; }
        public List<T> Items { get; set; }
    }
}
