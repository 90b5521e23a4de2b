/*
 * A browsable category node that holds display names next to the ID and image map kept by its
 * base. The constructor sets only the names. ToString prints the ID, the Name and SubItemsCount.
 */
using System.Collections.Generic;

using MiviNor.Client.Serializable.Api;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Services.Proxy
{
    public class ItemCategory : ItemBase, IItemName
    {
        #region Instance Members

        public string Name { get; set; }
        public string NameEnglish { get; set; }
        public string SecondaryName { get; set; }

        /// <summary>
        /// Public field rather than a property. The constructor does not set it, so it stays 0
        /// until a caller assigns it, and ToString prints that value.
        /// </summary>
        public long SubItemsCount;

        #endregion

        #region Constructor

        public ItemCategory(string name, long id, 
                            Dictionary<NodeImageType, IList<string>> imageTypeToName = null,
                            string nameEnglish = null,
                            string secondaryName = null)
            : base(id, imageTypeToName)
        {
            Name = name;
            NameEnglish = nameEnglish;
            SecondaryName = secondaryName;
        }
        #endregion

        #region Object Override Functions

        public override string ToString()
        {
            return string.Format("ID: {0}, '{1}', {2}", ID, Name, SubItemsCount);
        }

        #endregion
    }
}
