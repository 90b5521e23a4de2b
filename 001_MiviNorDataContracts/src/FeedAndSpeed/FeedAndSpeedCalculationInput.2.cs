using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Pub;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.FeedAndSpeed
{
  [DataContract(Namespace = "MiviNor.DataContracts.FeedAndSpeed")]
  public class FeedAndSpeedCalculationInput : IFeedAndSpeedCalculationInput
  {

    #region Constants

    //Common Conversion Constants
    protected const decimal InToMm = 25.4M;
    /// <summary>
    /// Inverse constants are 1 divided by the factor, so a round trip can differ from the start in
    /// the last decimal digits.
    /// </summary>
    protected const decimal FeetPerMinToMeterPerMin = 0.3048M;
    protected const decimal MmToIn = 1 / 25.4M;
    protected const decimal MeterPerMinToFeetPerMin = 1 / 0.3048M;

    #endregion

    #region Public Properties

    [DataMember]
    public long ToolAssemblyId { get; set; }

    [DataMember]
    public ProductGroup ProductGroup { get; set; }

    [DataMember]
    public ProductSubGroup ProductSubGroup { get; set; }

    [DataMember]
    public string MaterialGroup { get; set; }

    [DataMember]
    public Units Units { get; set; }

    [DataMember]
    public decimal CuttingSpeed { get; set; }

    [DataMember]
    public decimal Feed { get; set; }

    [DataMember]
    public Coolant DryMachiningCoolant { get; set; }

    [DataMember]
    public CalculationResults CalculationResults { get; set; }

    #endregion

    #region Public Methods
    /// <summary>
    /// Converts CuttingSpeed and Feed away from the current Units into the other system, e.g. 100
    /// ft/min becomes 30.48 m/min and 0.5 in becomes 12.7 mm. Units itself is not changed here, so
    /// calling this twice converts twice.
    /// </summary>
    public virtual void UpdateToInputUnits(Units unitsToConvertTo)
    {
      // Same units means nothing to convert; any other target is treated as the opposite system.
      if (unitsToConvertTo == Units)
        return;

      if (Units == Units.imperial)
      {
        CuttingSpeed *= FeetPerMinToMeterPerMin;
        Feed *= InToMm;
      }

      else if (Units == Units.metric)
      {
        CuttingSpeed *= MeterPerMinToFeetPerMin;
        Feed *= MmToIn;
      }
    }
    #endregion
  }
}
