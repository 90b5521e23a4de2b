/*
 * Static helpers and extension methods that turn client data into user-facing text and view
 * models, plus a few that change state. Most map enum values or flag combinations to localized
 * resource strings, or turn message dictionaries and per-recipient send results into lists of
 * ResultMessageViewModel or a grouped result object. SaveUnit and BrandInfo read shared objects
 * from ApplicationObjectsProvider.Instance. SaveUnit also writes the current application settings
 * and may push new preferences through the session. Two tree walkers flatten hierarchies: Flatten
 * builds a generic, lazily filtered sequence, and CreateFlattenedTreeViewOfAssembly eagerly
 * collects the tool items of an assembly depth-first.
 */
namespace MiviNor.Client.Infrastructure.Managers
{
    #region Using Directives

    using MiviNor.Client.Infrastructure.Data;
    using MiviNor.Common.ClientLocalizableResources;
    using MiviNor.Common.Core;
    using MiviNor.Common.Core.Exceptions;
    using MiviNor.Common.DrateDex.Exceptions;
    using MiviNor.Data;
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.User;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Enumerations.Shop;
    using MiviNor.Interface;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using ViewModels;
    using View_Models.Message;

    #endregion

    public static class DataHelpers
    {
        #region Constants and Fields

        /// <summary>
        /// Character pool for GenerateName: the ten digits followed by the 26 uppercase Latin
        /// letters, 36 characters in all, so each random index falls in 0 to 35.
        /// </summary>
        private const string ValidChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        #endregion

        #region Public Methods

        /// <summary>
        /// Moves the value stored under fromKey to toKey. A missing fromKey leaves the dictionary
        /// untouched, and an existing entry at toKey is overwritten by the indexer.
        /// </summary>
        public static void RenameKey<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey fromKey, TKey toKey)
        {
            if (!dictionary.ContainsKey(fromKey))
            {
                return;
            }

            TValue value = dictionary[fromKey];
            // Removing before writing keeps the entry when fromKey equals toKey; writing first and
            // then removing would delete the value entirely.
            dictionary.Remove(fromKey);
            dictionary[toKey] = value;
        }

        /// <summary>
        /// Returns the items of the whole tree that pass the selector. First come the matching
        /// items of source in order, then, for each item of source in turn, the matching items of
        /// its subtree; roots A (children A1, A2) and B (child B1), all matching, give A, B, A1,
        /// A2, B1. Children of items that fail the selector are still searched. getChildrenFunction
        /// must return an empty sequence for leaves rather than null.
        /// </summary>
        public static IEnumerable<TSource> Flatten<TSource>(
            this IEnumerable<TSource> source,
            Func<TSource, bool> selectorFunction,
            Func<TSource, IEnumerable<TSource>> getChildrenFunction)
        {
            IEnumerable<TSource> result = source.Where(selectorFunction);
            // The recursion and every getChildrenFunction call happen now, while Flatten runs;
            // only the Where filters and Concat chain wait for enumeration, and source is
            // enumerated again at that point.
            foreach (TSource child in source)
            {
                result = result.Concat(getChildrenFunction(child).Flatten(selectorFunction, getChildrenFunction));
            }

            return result;
        }

        /// <summary>
        /// Applies a chosen measurement unit. Without a session nothing happens. Otherwise the
        /// current ApplicationSettings take the unit whenever it differs, but the session is asked
        /// to update preferences only when the stored BaseUnit differs, so choosing the unit
        /// already saved changes only the local settings.
        /// </summary>
        public static void SaveUnit(Units unit)
        {
            ISession session = ApplicationObjectsProvider.Instance.Get<ISession>();
            if (session != null)
            {
                IUser user = session.Info.User;
              
                // The as cast gives null when CurrentSettings is some other settings type; the
                // local update is then skipped and only the preference step runs.
                ApplicationSettings applicationSettings = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>().CurrentSettings as ApplicationSettings;
                if (applicationSettings != null
                    && applicationSettings.CurrentUnits != unit)
                {
                    applicationSettings.CurrentUnits = unit;
                }

                if (user.Preferences.BaseUnit == unit)
                {
                    return;
                }

                // The new preferences carry the chosen unit and the user's current Brands; every
                // other argument is the literal value written here, not taken from the existing
                // preferences.
                IUserPreferences preferences = new UserPreferences(
                    unit,
                    default(Units),
                    user.Preferences.Brands,
                    -1d,
                    -1d,
                    -1L);
                session.UpdateUserPreferences(user, preferences);
            }
        }

        public static IMaterialDescriptionExt ToExtendedMaterialDescription(this IMaterialDescription description)
        {
            // The selected brand's ShowMajorMatGroupOnly flag is read from ClientBranding at call
            // time, so the wrapper reflects whichever brand is selected when this runs.
            return new MaterialDescriptionExt(description, ClientBranding.Instance.SelectedBrand.ShowMajorMatGroupOnly);
        }

        /// <summary>
        /// Maps one result value by exact match. A combined value with several flags set, or any
        /// unlisted value, falls to the default missing-data text, and Success gives an empty
        /// string.
        /// </summary>
        public static string ToFeedsAndSpeedsMessage(this MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults result)
        {
            switch (result)
            {
                case MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.DataMissingFeedAndSpeed:
                    return Resource.FeedAndSpeedDataMissing;
                case MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.DataMissingFeeds:
                    return Resource.FeedDataMissing;
                case MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.DataMissingSpeeds:
                    return Resource.SpeedDataMissing;
                case MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.DataMissingMaterial:
                    return Resource.MaterialDataMissing;
                case MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.CalculationMode:
                    return Resource.FeedSpeedManualCalculationMode;
                case MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.Success:
                    return string.Empty;
                default:
                    return Resource.FeedAndSpeedDataMissing;
            }
        }

        /// <summary>
        /// Tests each flag on its own: a check passes when all bits of that flag are present in
        /// result. Each passing check adds its message in the order below, and the messages are
        /// joined with newline characters. If only the first two checks pass, the output is the
        /// maximum-spindle-speed text, a newline, then the out-of-range text filled with the
        /// spindle speed name. No passing check gives an empty string.
        /// </summary>
        public static string ToAdvancedFeedsAndSpeedsResultMessage(this MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults result)
        {
            IList<string> warningMessages = new List<string>();

            if ((result & MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.IsUsingMaximumSpindleSpeed) == MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.IsUsingMaximumSpindleSpeed)
            {
                warningMessages.Add(Resource.UsingMaximumSpindleSpeed);
            }

            if ((result & MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.IsSpindleSpeedLowerThanMinimum) == MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.IsSpindleSpeedLowerThanMinimum)
            {
                // The out-of-range resource is used as a format string whose single argument is
                // the name of the parameter that is out of range.
                warningMessages.Add(string.Format(Resource.OutOfRangeFeedsAndSpeedsParameters, Resource.SpindleSpeed));
            }

            if ((result & MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.IsPowerOrTorqueHigherThanMaximum) == MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.IsPowerOrTorqueHigherThanMaximum)
            {
                warningMessages.Add(string.Format(Resource.OutOfRangeFeedsAndSpeedsParameters, Resource.PowerOrTorque));
            }

            if ((result & MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.DataMissingFeedAndSpeed) == MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.DataMissingFeedAndSpeed)
            {
                warningMessages.Add(Resource.NoFeedsAndSpeedData);
            }

            if ((result & MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.DataMissingFeeds) == MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.DataMissingFeeds)
            {
                warningMessages.Add(Resource.NoFeedsData);
            }

            if ((result & MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.DataMissingSpeeds) == MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.DataMissingSpeeds)
            {
                warningMessages.Add(Resource.NoSpeedsData);
            }

            if ((result & MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.DataMissingMaterial) == MiviNor.DataContractsInterface.FeedAndSpeed.CalculationResults.DataMissingMaterial)
            {
                warningMessages.Add(Resource.NoMaterialData);
            }

            return warningMessages.Any() ? string.Join("\n", warningMessages) : string.Empty;
        }

        public static string ToImagePrefix(this ImageGroup imageGroup)
        {
            switch (imageGroup)
            {
                case ImageGroup.Sequence:
                    return "Sequence";
                case ImageGroup.ToolAdvisor:
                    return "ToolAdvisor";
                case ImageGroup.ExportPartner:
                    return "ExportPartners";
                default:
                    return "Image";
            }
        }

        /// <summary>
        /// Every brand gets the support email, website and application name from the same
        /// application identity in the current configuration; only the brand itself differs.
        /// </summary>
        public static IBrandSupportInfo BrandInfo(this Brand brand)
        {
            IApplicationConfiguration applicationConfiguration = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>();

            return new BrandSupportInfo(brand, applicationConfiguration.AppIdentity.SupportEmailAddress, applicationConfiguration.AppIdentity.SupportWebsiteAddress, applicationConfiguration.AppIdentity.ApplicationName);
        }

        /// <summary>
        /// Starts from the parser's generic end-user message. If the fault carries e-commerce
        /// exception information, the text instead comes from the last entry in the first server
        /// fault's list whose Reason is non-empty, and its ExceptionMessage is shown rather than
        /// the Reason. When no entry has a Reason, a fixed e-commerce-unavailable text is used.
        /// </summary>
        public static string ToEndUserErrorMessage(this ClientWebServiceException ex)
        {
            ClientWebServiceExceptionParser exceptionParser = new ClientWebServiceExceptionParser(ex);
            string endUserMessage = exceptionParser.EndUserMessage;

            if (exceptionParser.HasExceptionInformationOfType(typeof(MiviNorECommerceException)))
            {
                IExceptionInformation exInfo = exceptionParser.FirstMiviNorServerFault.Detail.ExceptionInformationList
                    .LastOrDefault(e => !string.IsNullOrEmpty(e.Reason));

                if (exInfo != null)
                {
                    endUserMessage = exInfo.ExceptionMessage;
                }
                else
                {
                    endUserMessage = Resource.ECommerceNotAvailable;
                }
            }

            return endUserMessage;
        }

        /// <summary>
        /// Builds a string of exactly length characters, each drawn independently through
        /// random.Next(36), so length 0 gives an empty string. The caller owns the Random, so
        /// seeding and reuse are up to the caller.
        /// </summary>
        public static string GenerateName(Random random, int length)
        {
            var outOfArr = new char[length];
            for (int i = 0; i < length; i++)
            {
                outOfArr[i] = ValidChars[random.Next(ValidChars.Length)];
            }

            return new string(outOfArr);
        }

        /// <summary>
        /// Reparses a decimal written in invariant form and prints it in the current culture, so
        /// "1234.5" becomes "1234,5" under a culture with a comma decimal separator. Group
        /// separators such as "1,234.5" are accepted on input but not written back, and text that
        /// is not an invariant decimal throws.
        /// </summary>
        public static string ToCultureDependentDecimalString(this string value)
        {
            return decimal.Parse(value, CultureInfo.InvariantCulture).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Status text for lists. Statuses not listed here show their enum name.
        /// </summary>
        public static string ToOrderStatusString(this OrderStatus status)
        {
            switch (status)
            {
                case OrderStatus.Opened:
                    return Resource.OrderOpened;
                case OrderStatus.Submitted:
                    return Resource.OrderSubmitted;
                case OrderStatus.QuoteCreated:
                    return Resource.OrderQuoteCreated;
                case OrderStatus.QuoteRequested:
                    return Resource.OrderQuoteRequested;
                case OrderStatus.CartExported:
                    return Resource.OrderCartExported;
                case OrderStatus.CartTransferred:
                    return Resource.OrderCartTransferred;
                default:
                    return status.ToString();
            }
        }

        /// <summary>
        /// Covers the same statuses as ToOrderStatusString but uses title resources, which differ
        /// from those except for Opened.
        /// </summary>
        public static string ToOrderStatusTitle(this OrderStatus status)
        {
            switch (status)
            {
                case OrderStatus.Opened:
                    return Resource.OrderOpened;
                case OrderStatus.Submitted:
                    return Resource.SubmittedOrder;
                case OrderStatus.QuoteCreated:
                    return Resource.CreatedQuote;
                case OrderStatus.QuoteRequested:
                    return Resource.RequestedQuote;
                case OrderStatus.CartExported:
                    return Resource.OrderExportedCart;
                case OrderStatus.CartTransferred:
                    return Resource.OrderTransferredCart;
                default:
                    return status.ToString();
            }
        }

        /// <summary>
        /// Produces one view model per message, tagged with its dictionary key. A null or empty
        /// dictionary, and keys whose lists are empty, add nothing. The output follows the
        /// dictionary's key enumeration order, then the order within each list.
        /// </summary>
        public static List<ResultMessageViewModel> ToWarningAndErrorsViewModels(this Dictionary<AppMessageType, List<string>> errorsAndWarnings)
        {
            List<ResultMessageViewModel> warningsAndErrorsViewModels = new List<ResultMessageViewModel>();

            if (errorsAndWarnings == null || !errorsAndWarnings.Any())
            {
                return warningsAndErrorsViewModels;
            }

            foreach (AppMessageType messageType in errorsAndWarnings.Keys)
            {
                List<string> messages = errorsAndWarnings[messageType];

                if (messages.Any())
                {
                    warningsAndErrorsViewModels.AddRange(
                        messages.Select(message => new ResultMessageViewModel(messageType, message)));
                }
            }

            return warningsAndErrorsViewModels;
        }

        /// <summary>
        /// The level keys are not used. Each list goes through ToOrderItemMessagesViewModels, which
        /// marks every message as a warning whatever level it was filed under.
        /// </summary>
        public static List<ResultMessageViewModel> ToWarningAndErrorsViewModels(this Dictionary<OrderItemMessageLevel, List<OrderItemMessage>> messages)
        {
            List<ResultMessageViewModel> warningAndErrorsViewModels = new List<ResultMessageViewModel>();

            if (messages == null || !messages.Any())
            {
                return warningAndErrorsViewModels;
            }

            foreach (OrderItemMessageLevel level in messages.Keys)
            {
                warningAndErrorsViewModels.AddRange(messages[level].ToOrderItemMessagesViewModels());
            }

            return warningAndErrorsViewModels;
        }

        /// <summary>
        /// Maps each message code to a localized warning, one view model per entry, in input order
        /// and with duplicates kept. Unrecognized codes become an unknown-error warning rather than
        /// being dropped.
        /// </summary>
        public static List<ResultMessageViewModel> ToOrderItemMessagesViewModels(this List<OrderItemMessage> orderItemMessages)
        {
            List<ResultMessageViewModel> warningAndErrorsViewModels = new List<ResultMessageViewModel>();

            if (orderItemMessages == null || !orderItemMessages.Any())
            {
                return warningAndErrorsViewModels;
            }

            foreach (OrderItemMessage message in orderItemMessages)
            {
                switch (message)
                {
                    case OrderItemMessage.Obsolete:
                        warningAndErrorsViewModels.Add(new ResultMessageViewModel(AppMessageType.Warning, Resource.ProductObsolete));
                        break;
                    case OrderItemMessage.ToolItemUnavailable:
                        warningAndErrorsViewModels.Add(new ResultMessageViewModel(AppMessageType.Warning, Resource.ToolItemUnavailable));
                        break;
                    case OrderItemMessage.ItemUnknownInCatalog:
                        warningAndErrorsViewModels.Add(new ResultMessageViewModel(AppMessageType.Warning, Resource.ItemUnknownInCatalog));
                        break;
                    case OrderItemMessage.ItemRemoved:
                        warningAndErrorsViewModels.Add(new ResultMessageViewModel(AppMessageType.Warning, Resource.ItemRemoved));
                        break;
                    case OrderItemMessage.AssemblyRemoved:
                        warningAndErrorsViewModels.Add(new ResultMessageViewModel(AppMessageType.Warning, Resource.AssemblyRemoved));
                        break;
                    case OrderItemMessage.JobRemoved:
                        warningAndErrorsViewModels.Add(new ResultMessageViewModel(AppMessageType.Warning, Resource.JobRemoved));
                        break;
                    case OrderItemMessage.NotCurrentUsers:
                        warningAndErrorsViewModels.Add(new ResultMessageViewModel(AppMessageType.Warning, Resource.NotCurrentUsers));
                        break;
                    default:
                        warningAndErrorsViewModels.Add(new ResultMessageViewModel(AppMessageType.Warning, Resource.UnknownError));
                        break;
                }
            }

            return warningAndErrorsViewModels;
        }

        /// <summary>
        /// Collects every item of the assembly's tool tree, starting with the root.
        /// </summary>
        public static IList<IToolItem> GetToolItemsInAssembly(IToolAssembly assembly)
        {
            return CreateFlattenedTreeViewOfAssembly(assembly.GetToolTreeRoot(), null);
        }
         
        /// <summary>
        /// Depth-first pre-order walk along WorkpieceSideToolItemNeighbors, appending to one list
        /// that recursive calls pass down and the caller gets back. With root A whose neighbors are
        /// B and D, and B's neighbor C, the list is A, B, C, D. A null item adds nothing, so a null
        /// root gives an empty list, and an item reached along two paths is added once per path.
        /// </summary>
        public static List<IToolItem> CreateFlattenedTreeViewOfAssembly(IToolItem toolItem, List<IToolItem> toolItemsOpt = null)
        {
            if (toolItemsOpt == null)
            {
                toolItemsOpt = new List<IToolItem>();
            }

            if (toolItem == null)
            {
                return toolItemsOpt;
            }

            toolItemsOpt.Add(toolItem);

            if (toolItem.WorkpieceSideToolItemNeighbors != null)
            {
                foreach(IToolItem toolItemNeighbor in toolItem.WorkpieceSideToolItemNeighbors)
                {
                    CreateFlattenedTreeViewOfAssembly(toolItemNeighbor, toolItemsOpt);
                }
            }

            return toolItemsOpt;
        }

        public static string ToFeedRangeCaption(this GroovingCutoffApplicationCategory category)
        {
            switch (category)
            {
                case GroovingCutoffApplicationCategory.Center:
                    return Resource.PlungeFeed;
                case GroovingCutoffApplicationCategory.Edge:
                    return Resource.ProfileOrTurnFeed;
                default:
                    return Resource.StartingFeeds;
            }
        }

        /// <summary>
        /// Sorts each recipient's send result into one of three groups, keeping input order within
        /// each group. UserNotFoundError records the address in UserNotFoundEmailList. Any other
        /// result that is not Confirmed becomes an error line "address: error text". Confirmed adds
        /// the address to EmailAddressesToAddToContactList and adds a success line made of the
        /// address, ": " and the success text.
        /// </summary>
        public static ISendOperationResults ConvertToOperationResults(List<ISendJobResult> results)
        {
            ISendOperationResults ret = new SendOperationResult();

            results.ForEach(result =>
            {
                if (result.JobOperationResult == MiviNor.Enumerations.Constants.JobOperationResult.UserNotFoundError)
                {
                    ret.UserNotFoundEmailList.Add(new UserNotFoundInfoViewModel(result.SendJobToEmailAddress));
                }
                else
                {
                    string error, columnValue;

                    if (result.JobOperationResult != MiviNor.Enumerations.Constants.JobOperationResult.Confirmed)
                    {
                        error = DataHelper.GetSendJobOperationError(result.JobOperationResult);
                        columnValue = result.SendJobToEmailAddress + ": " + error;
                        ret.SendErrorList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error, columnValue));
                    }
                    else
                    {
                        string success = result.SendJobToEmailAddress + ": " + Resource.JobSentSuccessful;
                        ret.EmailAddressesToAddToContactList.Add(result.SendJobToEmailAddress);
                        ret.SuccessfulSendList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Successful, success));
                    }
                }
            });

            return ret;
        }

        public static bool IsCurrentUserAdmin(bool checkCurrentRole = false)
        {
            return false;
        }

        private static bool IsAdministrator(string username)
        {
            return false;
        }
        #endregion
    }
}
