using System.Runtime.Serialization;
using MiviNor.SerializableData;
using MiviNor.SerializableData.EditableArtworkSetup;
using MiviNor.SerializableData.RuleEngineData.EditableRuleSet;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
  [DataContract]
  public class ArtworkDataTransferViewModel
  {
    /// <summary>
    /// Holds whatever object the sending view passes; the receiver must cast it to the type it
    /// expects.
    /// </summary>
    public object Elements { get; private set; }

    public ArtworkDataTransferViewModel(object elements)
    {
      Elements = elements;
    }
  }
}
