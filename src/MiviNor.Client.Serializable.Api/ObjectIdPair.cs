/*
 * Carries two long ids as one protobuf-serializable object.
 */
using System;
using ProtoBuf;

namespace MiviNor.Client.Serializable.Api
{
    [ProtoContract]
    public class ObjectIdPair
    {
        /// <summary>
        /// Protobuf identifies each id by its tag number, so changing 1 or 2 breaks previously
        /// serialized data.
        /// </summary>
        [ProtoMember( 1 )] public long FirstId { get; set; }
        [ProtoMember( 2 )] public long SecondId { get; set; }
    }
}
