using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Per-user unit and library preferences.
    /// </summary>
    public class UserSettings
    {
        /// <summary>
        /// A user's selected unit system.
        /// </summary>
        public Units UnitSystem { get; set; }

        /// <summary>
        /// A user's preferred unit system.
        /// </summary>
        public Units PreferredUnitSystem { get; set; }

        /// <summary>
        /// Used only by Jit and related DataStores to determine whether or not the reprogrammed UnitSystem
        /// is the same as the UnitSystem attribute. It there are two reprogrammed units, Xml and NCExchange, and
        /// both have a different UnitSystem, this attribute determines which one will be loaded into the Jit.
        /// </summary>
        public Units ReprogrammedUnitSystem { get; set; }

        /// <summary>
        /// Specifies the tool library type selected for a user. for MC proper only, this is not used in client app.
        /// </summary>
        public ToolLibraryType UserToolLibraryType { get; set; }
    }
}
