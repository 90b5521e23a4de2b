using MiviNor.DataContractsInterface;

namespace MiviNor.Data
{
    /// <summary>
    /// Numeric default value
    /// </summary>
    public class MachiningNumericDefaultValue : IMachiningNumericDefaultValue
    {
        /// <summary>
        /// Value of this numeric default value
        /// </summary>
        public decimal? Value { get; set; }
    }
}
