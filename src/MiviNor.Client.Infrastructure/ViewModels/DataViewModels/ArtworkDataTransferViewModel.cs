/*
 * Wraps any object as the payload of a data-contract view model, set once when the object is
 * built.
 */
using System.Runtime.Serialization;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
  [DataContract]
  public class ArtworkDataTransferViewModel
  {
    public object Elements { get; private set; }

    public ArtworkDataTransferViewModel(object elements)
    {
      Elements = elements;
    }
  }
}
