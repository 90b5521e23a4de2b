using System;

namespace MiviNor.Client.Serializable.Types
{
    /// <summary>
    /// Client side nodes will now have a new internal AND EXTERNAL dictionary. The Key is the QueryString class value and the Value will be
    /// the child count. When determining counts, a query will be crafted into this object and then searched against existing nodes. If there
    /// exists a match then return the node.Value or query again.
    /// 
    /// Intercept the parsed mcql queries in CloudComm and populate a object (QueryString) with the string and other pertinent information.
    /// </summary>
    public class QueryString
    {
        public const string AllString = "All";

        /// <summary>
        /// WhereClause is settable after construction, and GetHashCode reads it, so changing it
        /// while the object is used as a key strands the entry in its hash bucket.
        /// </summary>
        public string WhereClause { get; set; }

        public QueryString(string whereClause)
        {
            WhereClause = whereClause;
        }

        /// <summary>
        /// Equality here holds against another QueryString or a plain string with the same
        /// WhereClause. Equality against a plain string is not symmetric, since string does not
        /// compare itself with QueryString.
        /// </summary>
        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }
            var other = obj as QueryString;
            if (other != null)
            {
                return other.WhereClause == WhereClause;
            }
            // If parameter cannot be cast to string return false.
            var qryString = obj as string;
            return qryString != null && qryString == WhereClause;
        }

        public override int GetHashCode()
        {
            // This throws NullReferenceException when WhereClause is null, while Equals handles
            // that case.
            return WhereClause.GetHashCode();
        }

        public override string ToString()
        {
            return WhereClause;
        }

        public static implicit operator string(QueryString queryString)
        {
            // The conversion maps a null QueryString to a null string instead of throwing.
            return queryString == null ? null : queryString.ToString();
        }
    }
}
