/*
 * Gives serialized client items an identity based only on ID. Only ID goes over the wire; the
 * image-type map has no ProtoMember attribute, so it exists only in memory. Equals, GetHashCode
 * and both operators compare ID alone, so two instances of different subtypes that share an ID
 * count as equal.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace MiviNor.Client.Serializable.Api
{
    [ProtoContract]
    [ProtoInclude(60, typeof(ClientTreeNode))]
    public class ItemBase
    {
        [ProtoMember(1)]
        public long ID { get; set; }

        /// <summary>
        /// Stays null unless the three-argument constructor sets it. That constructor keeps the
        /// caller's dictionary as given rather than copying it.
        /// </summary>
        public Dictionary<NodeImageType, IList<string>> ImageTypeToName { get; private set; }

        public ItemBase() { }
        public ItemBase(long id) : this()
        {
            ID = id;
        }
        public ItemBase(long id, Dictionary<NodeImageType, IList<string>> imageTypeToName) : this()
        {
            ImageTypeToName = imageTypeToName;
            ID = id;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }
            ItemBase other = obj as ItemBase;
            return !(other is null) && other.ID == ID;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
        public static bool operator ==(ItemBase a, ItemBase b)
        {
            // Catches the case where both sides are null, so null == null returns true before the
            // one-sided null check below.
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a is null || b is null)
            {
                return false;
            }
            return a.ID == b.ID;
        }
        public static bool operator !=(ItemBase a, ItemBase b)
        {
            return !(a == b);
        }
    }
}
