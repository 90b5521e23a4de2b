/*
 * A node whose children are held in SubItems, along with display names and the ID and image map
 * kept by its base. Its two constructors differ in how that list is set up.
 */
using System.Collections.Generic;

using MiviNor.Client.Serializable.Api;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Services.Proxy
{
    public class ItemGroup : MiviNor.Client.Serializable.Api.ItemBase, IItemName
    {
        #region Instance Members

        public string Name { get; set; }
        public string NameEnglish { get; set; }
        public string SecondaryName { get; set; }

        private List<ItemBase> _SubItems;
        public List<ItemBase> SubItems
        {
            get { return _SubItems; }
        }
        #endregion

        #region Constructors

        public ItemGroup(string name, long id,
                         Dictionary<NodeImageType, IList<string>> imageTypeToName = null,
                         string nameEnglish = null,
                         string secondaryName = null)
            : base(id, imageTypeToName)
        {
            Name = name;
            NameEnglish = nameEnglish;
            SecondaryName = secondaryName;
            // A fresh empty list lets callers such as FindFeatureItems call AddRange on SubItems
            // straight after construction.
            _SubItems = new List<ItemBase>();
        }

        /// <summary>
        /// This overload leaves NameEnglish and SecondaryName null. It stores the caller's list
        /// reference itself, so later changes through either reference are seen by both, and
        /// SubItems is null if null is passed.
        /// </summary>
        public ItemGroup(string name, long id, List<ItemBase> subItems, Dictionary<NodeImageType, IList<string>> imageTypeToName = null)
            : base(id, imageTypeToName)
        {
            Name = name;
            _SubItems = subItems;
        }
        #endregion
    }
}
