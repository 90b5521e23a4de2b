/*
 * Presents one industry-solution tree node to the user interface by reading description, active
 * state, id and names straight from the wrapped node, along with an image name and brand fixed at
 * construction. Subclasses change only root-page status and display text. Clone makes a shallow
 * copy, so the copy shares the same tree node and dictionary references.
 */
using System;
using System.Collections.Generic;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.IndustrySolution;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Data.IndustrySolution
{
    using MiviNor.Enumerations.Enum;
    using MiviNor.Interface.IndustrySolution;


    /// <summary>
    /// the Source Info for normal industry solution  
    /// </summary>
    public class IndustrySolutionNodeSourceInfo : IIndustrySolutionNodeSourceInfo
    {
        /// <summary>
        /// This is set once in the constructor and read by every delegating getter below. If it is
        /// null, those getters throw NullReferenceException.
        /// </summary>
        private readonly IIndustrySolutionTreeNode _industrySolutionTreeNode;
        public IIndustrySolutionTreeNode IndustrySolutionTreeNode
        {
            get
            {
                return this._industrySolutionTreeNode;
            }

            private set
            {
            }
        }

        public Dictionary<NodeImageType, IList<string>> ImageTypeToNameDictionary { get; private set; }
        public string ImageName { get; private set; }

        public string Description
        {
            get
            {
                return this._industrySolutionTreeNode.Description;
            }
        }

        /// <summary>
        /// Enabled state is taken from the node's IsActive flag, so activating or deactivating the
        /// node changes this value without notifying anyone.
        /// </summary>
        public Boolean IsEnabled
        {
            get
            {
                return this._industrySolutionTreeNode.IsActive;
            }
        }

        /// <summary>
        /// The node id is the tree node's ObjectId.
        /// </summary>
        public long NodeId
        {
            get
            {
                return this._industrySolutionTreeNode.ObjectId;
            }
        }

        /// <summary>
        /// Get the node child count
        /// </summary>
        public long ChildCount { get; private set; }

        /// <summary>
        /// Gets  industry solution node name localized by LanguageCode
        /// </summary>
        public string Name
        {
            get
            {
                return this._industrySolutionTreeNode.NodeName;
            }
        }

        public string NameEnglish
        {
            get
            {
                return this._industrySolutionTreeNode.NodeNameEnglish;
            }
        }

        public Brand Brand { get; private set; }

        /// <summary>
        /// Gets whether is a terminal node(leaf node)
        /// </summary>
        public bool IsTerminalNode
        {
            get
            {
                return this._industrySolutionTreeNode.IsTerminalNode;
            }
        }

        /// <summary>
        /// Virtual so the root subclass can return true. Ordinary and leaf nodes keep false.
        /// </summary>
        public virtual bool IsRootPage
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the clone and the original share the same
        /// tree node, and a change made through either node reference shows in both.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Display text is the node's localized NodeName. This means a null NodeName gives a null
        /// string here.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
        /// <summary>
        /// Initial a new IndustrySolutionSourceInfo object;
        /// </summary>
        public IndustrySolutionNodeSourceInfo(IIndustrySolutionTreeNode industrySolutionTreeNode, string imageName, Brand brand)
        {
            // Brand and ImageName are fixed here and cannot be changed from outside because their
            // setters are private.
            this._industrySolutionTreeNode = industrySolutionTreeNode;
            this.ImageName = imageName;
            this.Brand = brand;
        }
    }
}
