/*
 * Static helpers that turn service and model data into values the client shows or uses. They look
 * up named properties, build feature enum items, pick a software update status from version expiry
 * dates, and split summary text into two lines. They also map machines, spindles and turrets to
 * label/value pairs and copies, check calculation flags, convert between inch and mm, build a
 * culture-aware decimal regex, and turn operation result enums into localized Resource messages.
 * They share no state and need no call order; only the installer-path and directory methods touch
 * the disk, by creating or emptying folders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Data.NcMachine;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.NcMachine;
using System.IO;
using System.Security.Authentication;
using System.Threading.Tasks;

namespace MiviNor.Data
{
    /// <summary>
    /// Extension Method class (must be static) for data related methods.
    /// </summary>
    public static class DataHelper
    {
        #region ObjectPropertyValue Helpers

        /// <summary>
        /// Gets the String property by property name.
        /// If the property is not found or the value is empty, the return value is empty string
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="properties">The properties.</param>
        /// <param name="property">The property.</param>
        /// <returns>The string value of the property</returns>
        public static string GetStringPropertyByName(string propertyName, IList<IObjectPropertyValueExtended> properties, out IObjectPropertyValueExtended property)
        {
            // A null, empty or whitespace name, or a null or empty list, short-circuits: the out
            // property is set to null and an empty string comes back, so callers can test property
            // for null to tell a miss apart.
            if (string.IsNullOrWhiteSpace(propertyName) || (properties == null) || !properties.Any())
            {
                property = null;
                return string.Empty;
            }

            // Matching uses string.Equals, so it is case-sensitive and ordinal; with duplicate
            // names only the first in list order is returned. Each element's PropertyName must be
            // non-null, or Equals throws.
            IObjectPropertyValueExtended prop = properties.FirstOrDefault(p => p.PropertyName.Equals(propertyName));
            property = prop;
            // A found property returns its StringValue as it is; only a missing property yields an
            // empty string.
            return prop == null ? string.Empty : prop.StringValue;
        }

        /// <summary>
        /// Gets the decimal property by property name.
        /// If the property is not found or the value is empty, the return value is null.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="properties">Properties to search through.</param>
        /// <param name="unit">The specified unit to convert the resulting value to</param>
        /// <param name="property">The found property</param>
        /// <returns>The found value</returns>
        public static decimal? GetDecimalPropertyByName(string propertyName, IList<IObjectPropertyValueExtended> properties, Units unit, out IObjectPropertyValueExtended property)
        {
            // Same guard as the string lookup, but a miss returns null rather than an empty
            // string.
            if (string.IsNullOrWhiteSpace(propertyName) || (properties == null) || !properties.Any())
            {
                property = null;
                return null;
            }

            IObjectPropertyValueExtended prop = properties.FirstOrDefault(p => p.PropertyName.Equals(propertyName));
            property = prop;
            // The found NumericValue is passed through ToAdvisorDecimalPlaces with the requested
            // unit before it is returned; a missing property gives null, and property is also
            // null.
            return prop == null ? (decimal?)null : prop.NumericValue.ToAdvisorDecimalPlaces(unit);
        }
        #endregion

        #region Machining Feature Helpers

        public static IList<IMachiningFeatureEnumItem> ToFeatureEnumItems(this IMachiningValidEnumValue enumValue)
        {
            // Items are built by position: value i pairs with description i and image id i.
            // Descriptions must have an entry for every value index. Image ids are optional: a
            // null list, or a list shorter than the values, gives 0 for the missing ids. Example:
            // values [A,B], descriptions [a,b] and image ids [7] give (A,a,7) and (B,b,0).
            return enumValue.ValidEnumValues.Select((t, i) => new MachiningFeatureEnumItem(t,
                                                                  enumValue.ValidEnumLangSpecDescriptions[i],
                                                                  enumValue.ValidEnumImageIds?.ElementAtOrDefault(i) ?? 0))
                                                                  .Cast<IMachiningFeatureEnumItem>().ToList();
        }

        #endregion

        #region Auto Update
        /// <summary>
        /// Generates a safe SoftwareUpdateStatus
        /// </summary>
        /// <param name="advice"> IClientVersionUpgradeAdviceV1 object</param>
        /// <returns>SoftwareUpdateStatus </returns>
        public static SoftwareUpdateStatus ToSoftwareUpdateStatus(this IClientVersionUpgradeAdviceV1 advice)
        {
            // No advice or no advised version means there is nothing to move to, so None is
            // returned before any date check.
            if (null == advice || null == advice.Advised)
            {
                return SoftwareUpdateStatus.None;
            }
            //if the current version is expired role back to the advised version
            if (null != advice.Advised && null != advice.Current && DateTime.UtcNow >= advice.Current.ExpiresDate)
            {
                // Reached when Current exists and the current time is at or past its ExpiresDate;
                // if ExpiresDate is null the lifted comparison is false and this branch is
                // skipped. This check must come before the near-expire one, because an expired
                // date gives zero or negative remaining days, which would also pass that test.
                return SoftwareUpdateStatus.RollBack;
            }

            //the current version is about to expire
            if (advice.Advised != null && null != advice.Current && null != advice.Current.ExpiresDate && (((DateTime)advice.Current.ExpiresDate).Subtract(DateTime.UtcNow).TotalDays <= advice.DaysInAdvanceToStartWarningAboutExpire))
            {
                // Remaining days, fractions included, are compared with
                // DaysInAdvanceToStartWarningAboutExpire. Example: an expiry 3.5 days from now
                // with a 7-day window gives 3.5 <= 7, so NearExpire; with 10 days left it falls
                // through to Available. A null Current or null ExpiresDate also falls through to
                // Available.
                return SoftwareUpdateStatus.NearExpire;
            }
            //update is available
            return SoftwareUpdateStatus.Available;
        }

        /// <summary>
        /// Round up a decimal value to a given number of decimal places.
        /// </summary>
        private static decimal RoundUp(decimal number, int multiplier)
        {
            // Scales by 10 to the power multiplier, takes the ceiling and scales back. Example:
            // number 1.231 with multiplier 2 gives 1.231*100 = 123.1, ceiling 124, divided by 100
            // = 1.24. Negative numbers move toward zero: -1.239 gives -1.23.
            decimal wallThickForRounding = (decimal)Math.Pow(10, multiplier);
            return Math.Ceiling(number*wallThickForRounding)/wallThickForRounding;
        }
        #endregion

        /// <summary>
        /// Gets the metric and imperial unit value from CSV string.
        /// example: in, [45, 46, 47, 48, 49]
        /// </summary>
        /// <param name="unitsCsv">The units CSV.</param>
        /// <returns></returns>
        public static string[] GetMetricAndImperialUnitValueFromCsvString(string unitsCsv)
        {
            // Splits on commas only and drops empty pieces without trimming. Example: "in, [45,
            // 46]" gives "in", " [45" and " 46]", so callers see leading spaces and brackets. Null
            // or whitespace input gives an empty array.
            return string.IsNullOrWhiteSpace(unitsCsv) ? new string[]{} : unitsCsv.Split(new[] { ",", }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Converts raw summary values from client and UI to summary items list.
        /// </summary>
        /// <param name="summary">The raw summary value</param>
        /// <param name="characterCountInSummary1">The character count in first summary line</param>
        /// <returns>List of string summaries</returns>
        public static List<string> ToSummaryItems(string summary, int characterCountInSummary1)
        {
            // Returns an empty list for null or whitespace text, one item when the text fits in
            // characterCountInSummary1, and two items otherwise.
            List<string> summaries = new List<string>();

            if (!string.IsNullOrWhiteSpace(summary))
            {
                if (summary.Length > characterCountInSummary1)
                {
                    //check if nearest character is space => '\r'.
                    int tempCharacterCount = characterCountInSummary1;
                    // Walks backward from index characterCountInSummary1 to the nearest space or
                    // carriage return, so the first line ends on a word boundary. The count must
                    // be non-negative, since summary[count] is read first. Example: "hello world
                    // again" with count 10 reads 'd' at index 10 and steps back to the space at
                    // index 5, giving "hello" and "world again".
                    char tempNearestCharacter = summary[tempCharacterCount];
                    while (tempCharacterCount > 0 && !((tempNearestCharacter == ' ') || (tempNearestCharacter == '\r')))
                    {
                        --tempCharacterCount;
                        tempNearestCharacter = summary[tempCharacterCount];
                    }
                    // If the walk reached index 0 without finding a break character, the split
                    // goes back to the full count, so the first line is cut mid-word at exactly
                    // that many characters. If index 0 itself is a space, the break stays at 0 and
                    // the first item is empty.
                    if (!((tempNearestCharacter == ' ') || (tempNearestCharacter == '\r')))
                    {
                        //no space found, split at the character count
                        tempCharacterCount = characterCountInSummary1;
                    }
                    //first element in properties list.
                    summaries.Add(summary.Substring(0, tempCharacterCount).Trim());
                    //second element in properties list.
                    if ((tempNearestCharacter == '\r') || (tempNearestCharacter == ' '))
                    {
                        //skip space or '\r'
                        summaries.Add(summary.Substring(tempCharacterCount + 1, summary.Length - (tempCharacterCount + 1)).Trim());
                    }
                    else
                    {
                        // No break character was found, so nothing is skipped and the second item
                        // starts exactly at the cut.
                        summaries.Add(summary.Substring(tempCharacterCount, summary.Length - tempCharacterCount).Trim());
                    }
                }
                else
                {
                    // Text that fits is added untrimmed, unlike the two items of a split.
                    summaries.Add(summary);
                }
            }

            return summaries;
        }

        /// <summary>
        /// Converts the material description to material.
        /// </summary>
        /// <param name="materialDescription">The material description.</param>
        /// <returns>The material data</returns>
        public static IMaterial ToMaterial(this IMaterialDescription materialDescription)
        {
            // A null description gives a null material rather than throwing.
            if (null == materialDescription)
            {
                return null;
            }

            int? materialId;
            int tempMaterialId;
            // A MaterialId that is not a whole number, such as null, empty or text, becomes a null
            // id rather than failing; the other fields are passed on unchanged.
            if (!int.TryParse(materialDescription.MaterialId, out tempMaterialId))
            {
                materialId = null;
            }
            else
            {
                materialId = tempMaterialId;
            }

            return new Material(new MaterialInfo(materialDescription.MaterialGroup, materialDescription.Description, materialId, materialDescription.MaterialStandard));
        }

        #region NC Machine 

        /// <summary>
        /// Converts an <see cref="INcSpindle"/> to pair key-value.
        /// </summary>
        /// <param name="spindle">The spindle.</param>
        /// <returns>Dictionary with description-stringValue pairs.</returns>
        public static IEnumerable<KeyValuePair<string, string>> ExtractSpindleProperties(this INcSpindle spindle)
        {
            // Yields three pairs in fixed order (power, torque, speed), keyed by localized labels,
            // with each value passed through ToStringInvariant.
            List<KeyValuePair<string, string>> properties = new List<KeyValuePair<string, string>>();

            //NcMnBindSpindle.MaxPower
            properties.Add(new KeyValuePair<string, string>(Resource.MachineMaxPowerLabel.ToStringInvariant(), spindle.MaxPower.ToStringInvariant()));
            //NcMnBindSpindle.MaxTorque
            properties.Add(new KeyValuePair<string, string>(Resource.MachineMaxTorqueLabel.ToStringInvariant(), spindle.MaxTorque.ToStringInvariant()));
            //NcMnBindSpindle.MaxSpeed
            properties.Add(new KeyValuePair<string, string>(Resource.MachineMaxSpeedLabel.ToStringInvariant(), spindle.MaxSpeed.ToStringInvariant()));

            return properties;
        }

        /// <summary>
        /// Converts the <see cref="INcTurret"/> to pair key-value.
        /// </summary>
        /// <param name="turret">The turret.</param>
        /// <returns>Dictionary with description-stringValue pairs.</returns>
        public static IEnumerable<KeyValuePair<string, string>> ExtractTurretProperties(this INcTurret turret)
        {
            // Yields four pairs: turret power, torque and speed, then one more pair under the
            // turret spindle speed label.
            List<KeyValuePair<string, string>> properties = new List<KeyValuePair<string, string>>();

            //NcMnBindIpumtRec.TurretMaxPower
            properties.Add(new KeyValuePair<string, string>(Resource.MachineTurretMaxPowerLabel.ToStringInvariant(), turret.MaxPower.ToStringInvariant()));
            //NcMnBindIpumtRec.TurretMaxTorque
            properties.Add(new KeyValuePair<string, string>(Resource.MachineTurretMaxTorqueLabel.ToStringInvariant(), turret.MaxTorque.ToStringInvariant()));
            //NcMnBindIpumtRec.TurretMaxSpeed
            properties.Add(new KeyValuePair<string, string>(Resource.MachineTurretMaxSpeedLabel.ToStringInvariant(), turret.MaxSpeed.ToStringInvariant()));

            properties.Add(new KeyValuePair<string, string>(Resource.MachineTurretSpindleMaxSpeedLabel.ToStringInvariant(), turret.MaxSpeed.ToStringInvariant()));

            return properties;
        }

        /// <summary>
        /// Converts the machine, spindle and turret to list of pair key-value.
        /// </summary>
        /// <param name="machine">The machine.</param>
        /// <param name="spindle">The spindle.</param>
        /// <returns>Dictionary with description-stringValue pairs.</returns>
        public static IEnumerable<KeyValuePair<string, string>> ExtractMachineInformation(this INcMachine machine, INcSpindle spindle)
        {
            // The first pair uses the fixed key "UnitsSystem" rather than a localized label, and
            // any Units value other than Imperial is shown as "Metric". The second pair is machine
            // efficiency, so machine and its MachineInfo must be non-null.
            List<KeyValuePair<string, string>> properties = new List<KeyValuePair<string, string>>();

            //NcMnMachineBase.Units
            properties.Add(new KeyValuePair<string, string>("UnitsSystem", machine.Units == Units.Imperial ? "Imperial" : "Metric"));
            //NcMnMachineBase.Efficiency
            properties.Add(new KeyValuePair<string, string>(Resource.MachineEfficiencyLabel.ToStringInvariant(), machine.MachineInfo.Efficiency.ToStringInvariant()));

            // Without a spindle, only these two pairs are returned.
            if(null == spindle)
            {
                return properties;
            }

            // The turret test runs first because a turret arrives through the spindle parameter. A
            // turret adds four pairs and a plain spindle adds three, giving six or five in all.
            if (spindle is INcTurret)
            {
                properties.AddRange((spindle as INcTurret).ExtractTurretProperties());
            }
            else
            {
                properties.AddRange(spindle.ExtractSpindleProperties());
            }

            return properties;
        }

        /// <summary>
        /// Converts and returns a spindle instance from a given spindle.
        /// </summary>
        /// <param name="spindle">The spindle.</param>
        /// <param name="machine">The machine.</param>
        /// <returns> spindle instance.</returns>
        public static INcSpindle Clone(this INcSpindle spindle, INcMachine machine)
        {
            // Builds a new NcSpindle bound to the given machine, copying name, speed, power and
            // torque; the 0 passed second is not taken from the source spindle.
            return new NcSpindle(machine, 0, spindle.Name, spindle.MaxSpeed, spindle.MaxPower, spindle.MaxTorque);
        }


        /// <summary>
        /// Converts and returns a spindle instance from a given turret.
        /// </summary>
        /// <param name="turret">The turret.</param>
        /// <param name="machine">The machine.</param>
        /// <returns>a spindle instance.</returns>
        public static INcTurret Clone(this INcTurret turret, INcMachine machine)
        {
            // Same as the spindle copy, with MaxToolCapacity and Connections also passed from the
            // source turret.
            return new NcTurret(machine, 0, turret.Name, turret.MaxSpeed, turret.MaxPower, turret.MaxTorque, turret.MaxToolCapacity, turret.Connections);
        }
        #endregion

        public static bool HasData(this CalculationResults result)
        {
            // CalculationResults is treated as bit flags. Each test masks one illegal flag, so a
            // result carrying any of the four, alone or combined with any other flag, has no data.
            // Example: IllegalMachineSpeed combined with another flag masks to IllegalMachineSpeed
            // and returns false, while a value with none of the four returns true.
            if ((result&CalculationResults.IllegalMachinePower)==CalculationResults.IllegalMachinePower ||
                (result&CalculationResults.IllegalMachineSpeed)==CalculationResults.IllegalMachineSpeed ||
                (result&CalculationResults.IllegalMachineTorque)==CalculationResults.IllegalMachineTorque ||
                (result &CalculationResults.IllegalCuttingInputs)==CalculationResults.IllegalCuttingInputs)
            {
                return false;
            }

            return true;
        }

        #region UnitChange

        public static decimal MultiplyUnitChangeFactor(this decimal data, Units newUnits)
        {
            var imperialToMetricMultiplyFactor = 25.4m; //convert from inch to mm.
            var metricToImperialMultiplyFactor = 0.0393700787401574803149606299m; //convert from mm to inch.

            // A target of Imperial multiplies by 1/25.4 (mm to inch); any other target, including
            // Undefined, multiplies by 25.4 (inch to mm), so callers must pass a value that is in
            // the opposite system. Example: 10 to Imperial gives 0.3937007874..., which then
            // passes through ToFixedNumberPlaces for the target unit.
            var multiplyFactorToconvertTo = newUnits == Units.Imperial ? metricToImperialMultiplyFactor : imperialToMetricMultiplyFactor;
            
            return (data * multiplyFactorToconvertTo).ToFixedNumberPlaces(newUnits);
        }
    #endregion

        #region Regex 
        /// <summary>
        /// Returns the decimal regex string in for the application.
        /// </summary>
        public static string DecimalRegexString
        {
            get
            {
                // The separator is read from the current culture on each access, so the pattern
                // follows any change of the thread culture.
                string numberDecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                // The pattern allows an optional sign, then an integer part that is empty, 0 or
                // starts with 1-9, then optionally the separator followed by at least one digit.
                // The separator is backslash-escaped so that '.' matches only itself. With '.' it
                // accepts "-12.5", "0.25" and ".5" but rejects "012" and "5.".
                return string.Format(@"^(\+|-)?(|0|([1-9]\d*))(\{0}\d+)?$", numberDecimalSeparator);
            }
        }
        #endregion

        #region Operation Handling


        public static string GetSendOrderError(OrderOperationResult error)
        {
            // Each of these lookups maps a known result to a localized Resource message and sends
            // every other value to UnknownError.
            switch (error)
            {
                case OrderOperationResult.UserNotRegistered:
                    return Resource.UserNotRegistered;
                case OrderOperationResult.FailedToSendEmail:
                    return Resource.FailedToSendEmail;
                case OrderOperationResult.NotCurrentUsersOrder:
                    return Resource.NotCurrentUserOrder;
                case OrderOperationResult.OrderNotShared:
                    return Resource.OrderNotShared;
                default:
                    return Resource.UnknownError;
            }
        }
        public static string GetCollaborationErrorMessage(ICollaborationServiceResult collaborationServiceResult)
        {
            switch (collaborationServiceResult.CollaborationOperationResult)
            {
                case CollaborationOperationResult.JobNotFound:
                case CollaborationOperationResult.JobVersionNotFound:
                    return Resource.JobNotShared;
                case CollaborationOperationResult.LockInfoNotFound:
                case CollaborationOperationResult.JobVersionLockedByAnotherUser:
                    // Both lock cases name the lock holder when LockInfo is present, which reads
                    // LockedBy.DisplayName, so LockedBy must then be non-null; otherwise the
                    // generic locked message is used. A missing job and a missing version share
                    // one message.
                    return collaborationServiceResult.LockInfo != null ? string.Format(Resource.JobAlreadyLockedShowUserName, collaborationServiceResult.LockInfo.LockedBy.DisplayName) : Resource.JobAlreadyLocked;
                case CollaborationOperationResult.CurrentUserDoesNotHavePermission:
                    return Resource.NotAuthorized;
                case CollaborationOperationResult.CurrentUserNotAMemberToThisWorkgroup:
                    return Resource.UserNotInWorkgroup;
                case CollaborationOperationResult.NcJobVersionLockedByAnotherUser:
                    // Same lock-holder pattern as above, but with the tool messages.
                    return collaborationServiceResult.LockInfo != null ? string.Format(Resource.ToolAlreadyLockedShowUserName, collaborationServiceResult.LockInfo.LockedBy.DisplayName) : Resource.ToolAlreadyLocked;
                case CollaborationOperationResult.NcJobNotFound:
                    return Resource.ToolNotShared;
                default:
                    return Resource.UnknownError;
            }
        }

        public static string GetFolderOperationResultMessage(FolderOperationResult folderOperationResultEnum)
        {
            switch (folderOperationResultEnum)
            {
                case FolderOperationResult.NotCurrentUserFolder:
                    return Resource.NotCurrentUserFolder;
                case FolderOperationResult.FolderNotFound:
                    return Resource.FolderNotFound;
                case FolderOperationResult.FailedToDeleteSomeOfTheJobs:
                    return Resource.FolderFailedToDeleteSomeJobs;
                case FolderOperationResult.FailedToDeleteSomeOfTheTools:
                    return Resource.FolderFailedToDeleteSomeTools;
                default:
                    return Resource.UnknownError;
            }

        }
        public static string GetDeleteOperationError(DeleteOperationResultEnum deleteOperationResultEnum)
        {
            switch (deleteOperationResultEnum)
            {
                // OK also maps to a message, so callers get text for success as well as for
                // failure.
                case DeleteOperationResultEnum.OK:
                    return Resource.DeletionSuccessful;
                case DeleteOperationResultEnum.DeletionFailed:
                    return Resource.DeletionFailed;
                default:
                    return Resource.UnknownError;
            }
        }
        public static string GetSendJobOperationError(JobOperationResult error)
        {
            switch (error)
            {
                case JobOperationResult.UserNotRegistered:
                    return Resource.UserNotRegistered;
                case JobOperationResult.FailedToSendEmail:
                    return Resource.FailedToSendEmail;
                case JobOperationResult.NotCurrentUsersJob:
                    return Resource.NotCurrentUserJob;
                case JobOperationResult.JobNotShared:
                    return Resource.JobNotShared;
                default:
                    return Resource.UnknownError;
            }
        }
        public static string GetSendMachineOperationError(UserNcMachineSendResult error)
        {
            switch (error)
            {
                case UserNcMachineSendResult.UserNotRegistered:
                    return Resource.UserNotRegistered;
                case UserNcMachineSendResult.FailedToSendEmail:
                    return Resource.FailedToSendEmail;
                case UserNcMachineSendResult.NcMachineNotShared:
                    return Resource.MachineIsNotShared;
                default:
                    return Resource.UnknownError;
            }
        }
        public static string GetAddUserContactOperationError(UserOperationResult error)
        {
            switch (error)
            {
                case UserOperationResult.EmptyEmail:
                    return Resource.InvalidEmailAddress;
                case UserOperationResult.DuplicateEmail:
                    return Resource.ContactIsAlreadyInUserContactList;
                default:
                    return Resource.UnknownError;
            }
        }
        public static string GetInventoryOperationResultMessage(InventoryOperationResult result)
        {
            var message = string.Empty;
            // Unlike the other lookups, the three grouped inventory cases return an empty string
            // rather than a message; only FailedToAddItem has its own text, and any other value
            // gives UnknownError.
            switch (result)
            {
                case InventoryOperationResult.FailedToAddItem:
                    message = Resource.InventoryFailedToAddItem;
                    break;
                case InventoryOperationResult.NotCurrentUserInventoryItem:
                case InventoryOperationResult.ToolAlreadyExistInInventory:
                case InventoryOperationResult.ToolNotExistInInventory:
                    break;
                default:
                    message = Resource.UnknownError;
                    break;
            }
            return message;

        }


        public static string GetAutoUpdateInstallerFolderPath(ClientAppPrivateLabel clientAppPrivateLabel)
        {
            // The folder is the system temp path joined with the label's enum name. It is created
            // when missing, so every call may touch the disk.
            var installerDirectory = System.IO.Path.Combine(System.IO.Path.GetTempPath(), clientAppPrivateLabel.ToString());
            if (!Directory.Exists(installerDirectory))
            {
                Directory.CreateDirectory(installerDirectory);
            }
            return installerDirectory;
        }
        public static string GetAuthenticationExceptionMessages(this AuthenticationException authenticationException)
        {
            var messageError = Resource.UnknownError;
            if (authenticationException == null)
            {
                // A null exception gives UnknownError without any parsing.
                return messageError;
            }
            UserOperationResult responce;

            // The exception message is parsed as a UserOperationResult name or number; if parsing
            // fails, TryParse leaves the enum's zero value, which is then mapped like any other
            // value.
            Enum.TryParse(authenticationException.Message, out responce);
            return GetUserOperationResultMessages(responce);
        }

        public static string GetUserOperationResultMessages(UserOperationResult userOperationResult)
        {
            switch (userOperationResult)
            {
                case UserOperationResult.Undefined:
                    return Resource.UnknownError;
                case UserOperationResult.NoUserFound:
                    return Resource.UserNotFound;
                case UserOperationResult.WrongPassword:
                    return Resource.IncorrectPassword;
                case UserOperationResult.PasswordTooShort:
                // Both password policy failures share the weak password message.
                case UserOperationResult.PasswordDoesntMatchPolicy:
                    return Resource.WeakPassword;
                case UserOperationResult.MachineNotReregistered:
                    return Resource.MachineNotAuthenticated;
                case UserOperationResult.EmptyUserName:
                    return Resource.EmptyUserName;
                case UserOperationResult.DuplicateUserName:
                    return Resource.DuplicateUserName;
                case UserOperationResult.EmptyEmail:
                    return Resource.EmptyEmailAddress;
                case UserOperationResult.DuplicateEmail:
                    return Resource.DuplicateEmailAddress;
                case UserOperationResult.UserNotAuthorized:
                    return Resource.AccountNotAuthorized;
                case UserOperationResult.UserNotRegistered:
                    return Resource.UserNotRegistered;
                default:
                    return Resource.UnknownError;
            }
        }
        public static string GetAutoUpdateInstallerPath(ClientAppPrivateLabel clientAppPrivateLabel)
        {
            // Builds the installer file path inside the same per-label temp folder, so this call
            // also creates that folder when it is missing.
            return Path.Combine(GetAutoUpdateInstallerFolderPath(clientAppPrivateLabel), "MCUpdate.msi");
        }
        #endregion
        #region Resource Functions
        public static void EmptyDirectory(string path, bool isAsync = false)
        {
            // A missing directory is a no-op. Only top-level files are removed; subfolders and
            // their contents stay.
            if (!Directory.Exists(path))
            {
                return;
            }
            var directoryFiles = Directory.GetFiles(path);
            if (isAsync)
            {
                // With isAsync the files are deleted in parallel, but Parallel.ForEach still
                // blocks until all are done, and failures surface together as an
                // AggregateException.
                Parallel.ForEach(directoryFiles, file =>
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                });
                return;

            }

            foreach (var file in directoryFiles)
            {
                // Attributes are reset to Normal first because File.Delete throws on read-only
                // files. In this sequential path the first failure stops the loop, and the files
                // after it stay in place.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }
        }
        #endregion
    }
}
