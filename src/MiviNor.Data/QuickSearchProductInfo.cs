/*
 * Holds one product row of a quick search result: identifiers, catalog numbers, grade, customer
 * part number, image name, status flags and a reference to the node the product belongs to. The
 * constructor is the only member that assigns any property, and it stores each argument without
 * null or range checks. Null strings or a null parent therefore pass through unchanged.
 */
using MiviNor.Interface;

using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Data
{
    /// <summary>
    /// This is an immutable product entry in the quick search results, linked to its parent node.
    /// </summary>
    public class QuickSearchProductInfo : IQuickSearchProductInfo
    {
        public long Id { get; private set; }

        public string ANSICatalogNumber { get; private set; }

        public string ISOCatalogNumber { get; private set; }

        public string OrderNumber { get; private set; }

        public string Grade { get; private set; }

        public string CustomerPartNumber { get; private set; }

        public string ImageName { get; }

        public bool IsActive { get; private set; }

        /// <summary>
        /// A caller cannot tell a replacement flag that was never supplied from one that was
        /// explicitly false, because both read as false here.
        /// </summary>
        public bool HasReplacement { get; private set; }

        /// <summary>
        /// The constructor does not check this value, so a product built with a null parent has no
        /// node to navigate back to.
        /// </summary>
        public IQuickSearchNodeInfo ParentInfo { get; private set; }

        public QuickSearchProductInfo(long id,
                                        string ansiCatalogNumber,
                                        string isoCatalogNumber,
                                        string orderNumber,
                                        string grade,
                                        string customerPartNumber,
                                        string imageName,
                                        bool isActive,
                                        bool? hasReplacement,
                                        IQuickSearchNodeInfo parentInfo)
        {
            // The arguments are copied in declaration order with no trimming or validation, so
            // each property reads back exactly what the caller passed.
            Id = id;
            ANSICatalogNumber = ansiCatalogNumber;
            ISOCatalogNumber = isoCatalogNumber;
            OrderNumber = orderNumber;
            Grade = grade;
            CustomerPartNumber = customerPartNumber;
            ImageName = imageName;
            IsActive = isActive;
            // HasReplacement is true only when true is passed. It is false for false
            // or null.
            HasReplacement = hasReplacement == true;
            ParentInfo = parentInfo;
        }
    }
}
