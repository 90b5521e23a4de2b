using System;
using MiviNor.Client.Serializable.Types;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.Serializable.Api
{
    /// <summary>
    /// The ProtoInclude tags 36 and 37 identify the subtype in saved data. Changing them makes
    /// existing files load as the wrong type.
    /// </summary>
    [ProtoBuf.ProtoContract]
    [ProtoBuf.ProtoInclude(36, typeof(ClientIToolProductTree))]
    [ProtoBuf.ProtoInclude(37, typeof(ClientFeatureTree))]
    public class ClientTree
    {
        /// <summary>
        /// This timestamp data is extremely useful as we have a version number that can be used to determine disk based
        /// tree schemas in this case. If we intend to persist Product Trees to disk they do not want to handling out-of-date
        /// Tree data files that are not the version that we need since we may need to change shape.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = false)]
        public long Version { get; set; }

        /// <summary>
        /// The current tree version for the specific class.
        /// </summary>
        public virtual long CurrentVersion
        {
            // -1 marks a tree type with no version. Subclasses override it with their own current
            // value.
            get { return -1; }
        }

        public ClientTree()
        {
            // A freshly built tree is version 0 until a caller stamps it. Member 1 overwrites it
            // when a saved tree is loaded.
            Version = 0;
        }
    }
}
