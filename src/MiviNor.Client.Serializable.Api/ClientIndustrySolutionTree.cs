namespace MiviNor.Client.Serializable.Api
{
    /// <summary>
    /// This is an implementation of ClientIMiviNorTree used for the MultiRoot
    /// Industry Solution Tree. Useful for serialization and storage of the myriad of
    /// Tree Node properties.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class ClientIndustrySolutionTree : ClientIToolProductTree
    {
    }
}
