using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Serializable.Types;
using MiviNor.Common.DrateDex;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Serializable.Api
{
    /// <summary>
    /// An object is created that uniquely identifies a node. A node can be listed multiple times 
    /// in the serialized tree because it has multiple parent nodes. The object is used as a key in a
    /// dictionary that stores children counts and another dictionary that stores child nodeIds as
    /// values for each child object.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class ClientCacheID
    {
        /// <summary>
        /// Parsed Mcql WHERE clause.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = true)]
        public string FilterWhereClause;

        /// <summary>
        /// This is the string version of the attributes of the QueryContext since
        /// the QueryContext class does not implement the Equals method.
        /// </summary>
        [ProtoBuf.ProtoMember(3, IsRequired = true)]
        public string QueryContextString;

        /// <summary>
        /// Stores the list of ItemIds for a node that when used to query against MiviNor dbs will return the child nodes.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public List<long> Items = new List<long>();

        /// <summary>
        /// Initializing the object to some unique value that will never be reached through other methods.
        /// </summary>
        public ClientCacheID()
        {
            // The parameterless constructor is also what protobuf-net uses on load. Serialized
            // members 2 and 3 then overwrite these defaults, and Items is appended to.
            var ctxt = new QueryContext(new List<Brand>() { default(Brand) });
            // "All" is the same marker the other constructor uses for a missing or empty clause.
            // So "no filter" and this default share a FilterWhereClause value, and only the
            // context string and Items tell them apart.
            FilterWhereClause = "All";
            // The key's context part is the concatenation of publisher id, staging flag and unit
            // with no separator. Different field values could in principle produce the same
            // string.
            QueryContextString = ctxt.PublisherId.ToString() +
                                 ctxt.UseStagingDatabase.ToString() +
                                 ctxt.Unit.ToString();
        }

        /// <remarks>Only parameter required other than context is items.</remarks>
        public ClientCacheID(QueryString qryString, IQueryContextFields context, Brand brand, IEnumerable<long> items,
            Enumerations.Constants.Units units = Enumerations.Constants.Units.NonDefault)
        {
            // Only PublisherId and UseStagingDatabase are read from the built context. The unit
            // comes from the units argument, not from the context.
            var ctxt = new QueryContext(context, new List<Brand>() {brand});
            // A null QueryString and an empty clause are both stored as "All". This makes them the
            // same cache key.
            if (qryString == null || string.IsNullOrEmpty(qryString.WhereClause))
            {
                FilterWhereClause = "All";
            }
            else
            {
                FilterWhereClause = qryString.WhereClause;
            }
            QueryContextString = ctxt.PublisherId.ToString() +
                                 ctxt.UseStagingDatabase.ToString() +
                                 units.ToString();
            // A null items sequence leaves Items empty, so it keys the same as an empty sequence.
            if (items != null)
            {
                Items.AddRange(items);
            }
        }

        /// <summary>
        /// Two keys are equal when both strings match ordinally and the Items lists hold the same
        /// ids, in any order.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            var cacheId = obj as ClientCacheID;
            if (cacheId == null)
            {
                return false;
            }
            var qStrResult = false;
            if (FilterWhereClause == null && cacheId.FilterWhereClause == null)
            {
                qStrResult = true;
            }
            else if (FilterWhereClause == null && cacheId.FilterWhereClause != null ||
                     FilterWhereClause != null && cacheId.FilterWhereClause == null)
            {
                return false;
            }
            else if (!string.IsNullOrEmpty(FilterWhereClause))
            {
                qStrResult = FilterWhereClause.Equals(cacheId.FilterWhereClause, StringComparison.Ordinal);
            }
            if (qStrResult == false)
            {
                return false;
            }
            var qCntxtResult = false;
            if (QueryContextString == null && cacheId.QueryContextString == null)
            {
                qCntxtResult = true;
            }
            else if (QueryContextString == null && cacheId.QueryContextString != null ||
                     QueryContextString != null && cacheId.QueryContextString == null)
            {
                return false;
            }
            else if (!string.IsNullOrEmpty(QueryContextString))
            {
                qCntxtResult = QueryContextString.Equals(cacheId.QueryContextString, StringComparison.Ordinal);
            }
            if (qCntxtResult == false)
            {
                return false;
            }
            // The count check plus Contains is a multiset test only when there are no duplicates.
            // [1,1,2] equals [1,2,2] because every element of one is found in the other.
            if (Items.Count != cacheId.Items.Count)
            {
                return false;
            }
            // This is O(n²) in the number of items, since List.Contains is a linear scan.
            return Items.All(current => cacheId.Items.Contains(current));
        }

        /// <summary>
        /// The Items part is a plain sum, so order does not matter, matching Equals. For example,
        /// [3,5] and [5,3] both add 8. Distinct lists with equal sums collide.
        /// </summary>
        public override int GetHashCode()
        {
            long qStringHash = 0;
            long qCntxtHash = 0;
            if (!string.IsNullOrEmpty(FilterWhereClause))
            {
                qStringHash = FilterWhereClause.GetHashCode();
            }
            if (!string.IsNullOrEmpty(QueryContextString))
            {
                qCntxtHash = QueryContextString.GetHashCode();
            }
            // Sum is computed in checked arithmetic and throws OverflowException when the ids
            // exceed long range.
            long sumHash = Items.Sum();
            // The long addition here is unchecked, so it wraps on overflow. The result is then
            // folded to int via long.GetHashCode.
            return (qCntxtHash + qStringHash + sumHash).GetHashCode();
        }
    }
}
