/*
 * Adds a public empty constructor so callers can build the instance, then set members.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
  public partial class ObjectPropertyValueWithPropertyLangSpecInfo
  {
    #region Constructors
    public ObjectPropertyValueWithPropertyLangSpecInfo() { }
    #endregion properties
  }
}
