/*
 * Turns each of fifteen shop-related enums into fixed English text through overloads of one static
 * Description method, and the argument's enum type chooses the overload at compile time. Every
 * overload has the same shape. A local starts as "Unknown", a switch with no default case
 * overwrites it for the listed members, and the local is returned, so an unlisted or out-of-range
 * value yields "Unknown" and never an exception. The texts are not all unique, either within one
 * enum or across enums, so a text does not always identify a single value. Calls share no state.
 */
#region Namespaces

using System;


#endregion

namespace MiviNor.Enumerations.Shop
{
    public static class EnumDescription
    {
        #region Constructors

        #endregion Constructors

        #region Enum.CheckoutType helpers

        /// <summary>
        /// Jaldetia gives "Jaldetia" and MiviNor gives "MiviNor".
        /// ExportJobOptionEnumValueDefinition.MiviNor below returns the same "MiviNor" text, so the
        /// string alone does not show which enum it came from.
        /// </summary>
        static public string Description(CheckoutType enumeration)
        {
            // This default is kept whenever no case matches, for example for an integer cast to
            // CheckoutType that names none of the three listed members.
            string description = "Unknown";

            switch (enumeration)
            {
                case CheckoutType.Undefined:
                    description = "Undefined";
                    break;
                case CheckoutType.MiviNor:
                    description = "MiviNor";
                    break;
                case CheckoutType.Jaldetia:
                    description = "Jaldetia";
                    break;
            }
            return description;
        }
        #endregion

        #region Enum.ExportJobOptionEnumValueDefinition helpers

        /// <summary>
        /// Returns the label for one export value choice. Undefined gives "Undefined", and any
        /// value without a case gives "Unknown".
        /// </summary>
        static public string Description(ExportJobOptionEnumValueDefinition enumeration)
        {
            string description = "Unknown";

            switch (enumeration)
            {
                case ExportJobOptionEnumValueDefinition.Undefined:
                    description = "Undefined";
                    break;
                // The six file-format entries return text stating that their values match a
                // file-type id kept elsewhere. Renumbering any of them would make that text
                // untrue. The MiviNor and GTC entries make no such claim.
                case ExportJobOptionEnumValueDefinition.STEP:
                    // STEP gives "STEP - matches FildTypeId in MCD.Enum.FileType". The format name
                    // is the text before " - ", so code that shows only the format must cut the
                    // string at that separator. The MiviNor and GTC texts contain no separator.
                    description = "STEP - matches FildTypeId in MCD.Enum.FileType";
                    break;
                case ExportJobOptionEnumValueDefinition.DXF:
                    description = "DXF - matches FildTypeId in MCD.Enum.FileType";
                    break;
                case ExportJobOptionEnumValueDefinition.STL:
                    description = "STL - matches FildTypeId in MCD.Enum.FileType";
                    break;
                case ExportJobOptionEnumValueDefinition.DWG:
                    description = "DWG - matches FildTypeId in MCD.Enum.FileType";
                    break;
                case ExportJobOptionEnumValueDefinition.GDML:
                    description = "GDML - matches FildTypeId in MCD.Enum.FileType";
                    break;
                case ExportJobOptionEnumValueDefinition.PDF:
                    description = "PDF - matches FildTypeId in MCD.Enum.FileType";
                    break;
                case ExportJobOptionEnumValueDefinition.MiviNor:
                    description = "MiviNor";
                    break;
                case ExportJobOptionEnumValueDefinition.GTC:
                    description = "GTC";
                    break;
            }
            return description;
        }
        #endregion

        #region Enum.FolderLocationType helpers

        /// <summary>
        /// Inserts a space into the member name, so MyWorkholdings gives "My Workholdings" and
        /// JobManagement gives "Job Management".
        /// </summary>
        static public string Description(FolderLocationType enumeration)
        {
            string description = "Unknown";

            switch (enumeration)
            {
                case FolderLocationType.Undefined:
                    description = "Undefined";
                    break;
                case FolderLocationType.JobManagement:
                    description = "Job Management";
                    break;
                case FolderLocationType.MyTools:
                    description = "My Tools";
                    break;
                case FolderLocationType.MyWorkholdings:
                    description = "My Workholdings";
                    break;
            }
            return description;
        }
        #endregion

        #region Enum.ItemOriginType helpers

        /// <summary>
        /// Each listed member other than Undefined yields a full sentence naming where the item was
        /// picked. For example, Catalog gives "Item was selected from Product Catalog". MyTools and
        /// MyWorkholdings add the word "library", which FolderLocationType's texts for members of
        /// the same names lack.
        /// </summary>
        static public string Description(ItemOriginType enumeration)
        {
            string description = "Unknown";

            switch (enumeration)
            {
                case ItemOriginType.Undefined:
                    description = "Undefined";
                    break;
                case ItemOriginType.Job:
                    description = "Item was selected from the job";
                    break;
                case ItemOriginType.MyTools:
                    description = "Item was selected from My Tools library";
                    break;
                case ItemOriginType.MyWorkholdings:
                    description = "Item was selected from My Workholdings library";
                    break;
                case ItemOriginType.Catalog:
                    description = "Item was selected from Product Catalog";
                    break;
                case ItemOriginType.Inventory:
                    description = "Item was selected from Inventory";
                    break;
            }
            return description;
        }
        #endregion

        #region Enum.ToolAdvisorProviderType helpers

        /// <summary>
        /// Adds "provider" to each kind, so Rule gives "Rule provider". Feature gives "Feature Tree
        /// provider", which adds a word not found in the member name.
        /// </summary>
        static public string Description(ToolAdvisorProviderType enumeration)
        {
            string description = "Unknown";

            switch (enumeration)
            {
                case ToolAdvisorProviderType.Undefined:
                    description = "Undefined";
                    break;
                case ToolAdvisorProviderType.Feature:
                    description = "Feature Tree provider";
                    break;
                case ToolAdvisorProviderType.Rule:
                    description = "Rule provider";
                    break;
                case ToolAdvisorProviderType.Ranking:
                    description = "Ranking provider";
                    break;
            }
            return description;
        }
        #endregion

        #region Enum.ToolAssemblyActivityType helpers

        /// <summary>
        /// The five export activities return the same texts that ReportType gives for members of
        /// the same names, except for spacing. Here ExportMyToolsAssembly gives "Export MyTools
        /// Assembly" where ReportType gives "Export My Tools Assembly", and
        /// ExportMyWorkholdingsAssembly differs the same way. Comparing these texts across the two
        /// enums therefore fails for those two members.
        /// </summary>
        static public string Description(ToolAssemblyActivityType enumeration)
        {
            string description = "Unknown";

            switch (enumeration)
            {
                case ToolAssemblyActivityType.Undefined:
                    description = "Undefined";
                    break;
                case ToolAssemblyActivityType.ExportMyToolsAssembly:
                    description = "Export MyTools Assembly";
                    break;
                case ToolAssemblyActivityType.ExportMyWorkholdingsAssembly:
                    description = "Export MyWorkholdings Assembly";
                    break;
                case ToolAssemblyActivityType.ExportToolListAssembly:
                    description = "Export Tool List Assembly";
                    break;
                case ToolAssemblyActivityType.ExportWorkholdingListAssembly:
                    description = "Export Workholding List Assembly";
                    break;
                case ToolAssemblyActivityType.ExportToolAssembly:
                    description = "Export Tool Assembly";
                    break;
            }

            return description;
        }
        #endregion

        #region Enum.PurchasingAccountType helpers

        /// <summary>
        /// The User members return an account text, and the matching Customer members add
        /// "customer" before "account". GenericDistributor gives "Generic distributor account".
        /// </summary>
        static public string Description(PurchasingAccountType enumeration)
        {
            string description = "Unknown";

            switch (enumeration)
            {
                case PurchasingAccountType.Undefined:
                    description = "Undefined";
                    break;
                case PurchasingAccountType.SoltetorUser:
                    description = "Ixrivik Soltetor account";
                    break;
                case PurchasingAccountType.DalnovelCenterUser:
                    description = "DALNOVEL Center account";
                    break;
                case PurchasingAccountType.SoltetorCustomer:
                    description = "Ixrivik Soltetor customer account";
                    break;
                case PurchasingAccountType.DalnovelCenterCustomer:
                    description = "DALNOVEL Center customer account";
                    break;
                case PurchasingAccountType.GenericDistributor:
                    description = "Generic distributor account";
                    break;
            }

            return description;
        }
        #endregion
        #region Enum.ReportType helpers

        /// <summary>
        /// Largest mapping here, with twenty-four cases. Most add " Report" to the spaced member
        /// name, so Job gives "Job Report". FeedAndSpeedStatus, MyToolsAssembly,
        /// MyWorkholdingsAssembly, ConnectedToolItems and the export entries from
        /// ExportMyToolsAssembly on carry no "Report" suffix.
        /// </summary>
        static public string Description(ReportType enumeration)
        {
            string description = "Unknown";

            switch (enumeration)
            {
                case ReportType.Undefined:
                    description = "Undefined";
                    break;
                case ReportType.Job:
                    description = "Job Report";
                    break;
                case ReportType.Product:
                    description = "Product Report";
                    break;
                case ReportType.ToolAssembly:
                    description = "Tool Assembly Report";
                    break;
                case ReportType.ExportJob:
                    description = "Export Job Report";
                    break;
                case ReportType.ToolPerformance:
                    description = "Tool Performance Report";
                    break;
                case ReportType.ToolItem:
                    description = "Tool Item Report";
                    break;
                // P21Product keeps its member name with no space inserted before " Report".
                case ReportType.P21Product:
                    description = "P21Product Report";
                    break;
                case ReportType.Gtc:
                    description = "Gtc Report";
                    break;
                case ReportType.NextBestGrade:
                    description = "Next Best Grade Report";
                    break;
                case ReportType.ObsoleteTool:
                    description = "Obsolete Tool Report";
                    break;
                case ReportType.FeedAndSpeedStatus:
                    description = "Feed And Speed Status";
                    break;
                case ReportType.QuickSearch:
                    description = "Quick Search Report";
                    break;
                case ReportType.SmartSearch:
                    description = "Smart Search Report";
                    break;
                case ReportType.MyToolsAssembly:
                    description = "MyTools Assembly";
                    break;
                case ReportType.MyWorkholdingsAssembly:
                    description = "My Workholdings Assembly";
                    break;
                case ReportType.ExportMyToolsAssembly:
                    description = "Export My Tools Assembly";
                    break;
                case ReportType.ConnectedToolItems:
                    description = "Connected Tool Items";
                    break;
                case ReportType.ExportMyWorkholdingsAssembly:
                    description = "Export My Workholdings Assembly";
                    break;
                case ReportType.ExportToolListAssembly:
                    description = "Export Tool List Assembly";
                    break;
                case ReportType.ExportWorkholdingListAssembly:
                    description = "Export Workholding List Assembly";
                    break;
                case ReportType.ExportToolAssembly:
                    description = "Export Tool Assembly";
                    break;
                // The two machine exports return lower-case phrases, "Export machine by search"
                // and "Export machine by Id", unlike the title-cased entries above.
                case ReportType.ExportMachineBySearch:
                    description = "Export machine by search";
                    break;
                case ReportType.ExportMachineById:
                    description = "Export machine by Id";
                    break;
            }
            return description;
        }
        #endregion

        #region Enum.JobActivityType helpers

        /// <summary>
        /// EmailSendJob returns a full sentence ending in a period, while ExportJob returns a short
        /// label.
        /// </summary>
        static public string Description(JobActivityType enumeration)
        {
            string description = "Unknown";

            switch (enumeration)
            {
                case JobActivityType.Undefined:
                    description = "Undefined";
                    break;
                case JobActivityType.EmailSendJob:
                    description = "Send a job to another user using email.";
                    break;
                case JobActivityType.ExportJob:
                    description = "Export Job";
                    break;
            }

            return description;
        }
        #endregion

        #region Enum.NoteType helpers

        /// <summary>
        /// This switch has no Undefined case, so every value other than the five listed returns
        /// "Unknown". Four of the texts describe messages a user creates, and SendJobLog describes
        /// a log.
        /// </summary>
        static public string Description(NoteType enumeration)
        {
            string description = "Unknown";

            switch (enumeration)
            {
                case NoteType.SendJobMessage:
                    description = "Message created by a user when sending the job to another user";
                    break;
                case NoteType.SendUserNcMachineMessage:
                    description = "Message created by a user when sending a user NC Machine to another user";
                    break;
                case NoteType.TransferCartMessage:
                    description = "Message created by a user when transferring a cart to another user";
                    break;
                // Of all the cart and job texts, only this one carries the "(support only)" note.
                case NoteType.SendCartMessage: 
                    description = "Message created by a user when sending a cart to another user (support only)";
                    break;
                case NoteType.SendJobLog:
                    description = "Log created when a user sends the job to other users";
                    break;
            }
            return description;
        }
        #endregion

        #region Enum.OrderItemType helpers

        /// <summary>
        /// The texts tell what ItemId holds for each kind of order line. For ToolItem and MiscItem
        /// it is a key into Shop.ToolItem or Shop.MiscItem, and for Product it is an objectId from
        /// a publisher's catalog. SparePart, MaterialNumber and CustomTool return plain
        /// descriptions. There is no Undefined case, so unlisted values return "Unknown".
        /// </summary>
        static public string Description(OrderItemType enumeration)
        {
            string description = "Unknown";

            switch (enumeration)
            {
                case OrderItemType.ToolItem:
                    description = "ItemId in Shop.OrderItem is an FK to ToolItemId in Shop.ToolItem";
                    break;
                case OrderItemType.SparePart:
                    description = "Spare part/Hardware product objectId in a publisher's data database";
                    break;
                case OrderItemType.MaterialNumber:
                    description = "Material/Order number of the product";
                    break;
                case OrderItemType.MiscItem:
                    description = "ItemId in Shop.OrderItem is an FK to MiscItemId in Shop.MiscItem";
                    break;
                case OrderItemType.CustomTool:
                    description = "Custom Tool";
                    break;
                case OrderItemType.Product:
                    description = "ItemId in Shop.OrderItem is an objectId of the product selected from a publisher's catalog";
                    break;
            }
            return description;
        }
        #endregion

        #region Enum.OrderStatus helpers

        /// <summary>
        /// The statuses fall into groups. The Cst members describe custom-tool steps, the Cart
        /// members describe sending or transferring a cart, and the rest describe order and quote
        /// placement. There is no Undefined case, so unlisted values return "Unknown".
        /// </summary>
        static public string Description(OrderStatus enumeration)
        {
            string description = "Unknown";

            switch (enumeration)
            {
                // Open is the only status whose text is exactly its member name.
                case OrderStatus.Open:
                    description = "Open";
                    break;
                case OrderStatus.OrderPlaced:
                    description = "Order Placed in a publisher's order system";
                    break;
                case OrderStatus.QuotePlaced:
                    description = "Quote Placed in a publisher's order system";
                    break;
                case OrderStatus.QuoteRequested:
                    description = "Quote Requested from distributors";
                    break;
                case OrderStatus.CstOpen:
                    description = "Custom Tool Varation Configuration has been completed";
                    break;
                case OrderStatus.CstPnARequested:
                    description = "Custom Tool Price and Availability information has been requested";
                    break;
                case OrderStatus.CstQuotePlaced:
                    description = "Custom Tool Quotes has been created";
                    break;
                case OrderStatus.CstToolDataGenRequested:
                    description = "Custom Tool data generation from publisher has been requested";
                    break;
                case OrderStatus.CstToolIntegrated:
                    description = "Custom Tool data has been integrated into the cloud";
                    break;
                case OrderStatus.CartSent:
                    description = "Cart sent to the publisher's ordering system";
                    break;
                case OrderStatus.CstToolDataUploaded:
                    description = "Custom Tool data has been uploaded into the cloud";
                    break;
                // This text notes that a copy is sent, while CartSent's text names the publisher's
                // ordering system as the destination.
                case OrderStatus.CartTransferred:
                    description = "Cart transferred to another user (copy sent)";
                    break;
            }
            return description;
        }
        #endregion

        #region Enum.ExportJobOption helpers

        /// <summary>
        /// Several options share one text. AntiCollisionModel3D and AntiCollisionModelIndividual3D
        /// both give "3D Anti Collision Model". RenderedModel3D and RenderedModelIndividual3D both
        /// give "3D Rendered Model". DrawingIndividual and EngineeringDrawing both give "2D
        /// Drawing", and the two AntiCollisionProfile members both give "2D AntiCollision Profile".
        /// The text alone therefore cannot tell an individual option from its non-individual one.
        /// </summary>
        static public string Description(ExportJobOption enumeration)
        {
            string description = "Unknown";

            switch (enumeration)
            {
                case ExportJobOption.AntiCollisionModel3D:
                    description = "3D Anti Collision Model";
                    break;
                case ExportJobOption.RenderedModel3D:
                    description = "3D Rendered Model";
                    break;
                case ExportJobOption.RenderedModelImage3D:
                    description = "3D Rendered Model Image";
                    break;
                case ExportJobOption.AntiCollisionModelIndividual3D:
                    description = "3D Anti Collision Model";
                    break;
                case ExportJobOption.RenderedModelIndividual3D:
                    description = "3D Rendered Model";
                    break;
                case ExportJobOption.DrawingIndividual:
                    description = "2D Drawing";
                    break;
                case ExportJobOption.ProductImageIndividual:
                    description = "Product Image";
                    break;
                case ExportJobOption.EngineeringDrawing:
                    description = "2D Drawing";
                    break;
                case ExportJobOption.AntiCollisionProfile2D:
                    description = "2D AntiCollision Profile";
                    break;
                case ExportJobOption.AntiCollisionProfileIndividual2D:
                    description = "2D AntiCollision Profile";
                    break;
                // This text describes the package format setting itself rather than an exported
                // item.
                case ExportJobOption.ExportPackageFormat:
                    description = "Format of the export package";
                    break;
                // EngineeringDrawingBmg returns its member name unchanged, and MachineDocuments
                // returns just "Documents".
                case ExportJobOption.EngineeringDrawingBmg:
                    description = "EngineeringDrawingBmg";
                    break;
                case ExportJobOption.MachineDocuments:
                    description = "Documents";
                    break;
            }
            return description;
        }
        #endregion

        #region Enum.ExportJobOptionGroup helpers

        /// <summary>
        /// Machine returns the plural "Machines", while the other groups return spaced singular
        /// names such as "Tool Assembly".
        /// </summary>
        static public string Description(ExportJobOptionGroup enumeration)
        {
            string description = "Unknown";

            switch (enumeration)
            {
                case ExportJobOptionGroup.Undefined:
                    description = "Undefined";
                    break;
                case ExportJobOptionGroup.ToolAssembly:
                    description = "Tool Assembly";
                    break;
                case ExportJobOptionGroup.ToolItem:
                    description = "Tool Item";
                    break;
                case ExportJobOptionGroup.OutputFormat:
                    description = "Output Format";
                    break;
                case ExportJobOptionGroup.Machine:
                    description = "Machines";
                    break;
            }
            return description;
        }
        #endregion

        #region Enum.ExportJobOptionType helpers

        /// <summary>
        /// Boolean and Enumeration return short "... type" texts. FileType returns a sentence
        /// saying the value refers to a subset of an externally defined FileType table.
        /// </summary>
        static public string Description(ExportJobOptionType enumeration)
        {
            string description = "Unknown";

            switch (enumeration)
            {
                case ExportJobOptionType.Undefined:
                    description = "Undefined";
                    break;
                case ExportJobOptionType.Boolean:
                    description = "Boolean type";
                    break;
                case ExportJobOptionType.Enumeration:
                    description = "Enumeration type";
                    break;
                case ExportJobOptionType.FileType:
                    description = "Referenses a subset of externally defined FileType table";
                    break;
            }
            return description;
        }
        #endregion
    }
}
