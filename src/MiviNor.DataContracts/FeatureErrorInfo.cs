/*
 * Describes one feature-level error as a description plus the optional job feature it concerns,
 * and renders both as one readable line. The KnownType entry lets the serializer carry
 * JobFeatureInfo, declared as an interface, when it holds a JobFeatureInfo.
 */
#region

using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    [KnownType(typeof (JobFeatureInfo))]
    public class FeatureErrorInfo : IFeatureErrorInfo
    {
        #region Construction and Destruction

        public FeatureErrorInfo(string description, IJobFeatureInfo jobFeatureInfo) {
            Description = description;
            JobFeatureInfo = jobFeatureInfo;
        }
#endregion

        #region Public Functions

        /// <summary>
        ///     Override ToString
        /// </summary>
        /// <returns>String holding object properties</returns>
        public override string ToString() {
            var s = new System.Text.StringBuilder();
            s.AppendFormat( "Error: {0}", Description );
            // Feature details are appended only when a feature is attached: description "bad
            // diameter" with feature "Drill", id 7 and external id X1 gives Error: bad diameter
            // for "Drill", featureId=7, externalId=X1, while a null feature gives just Error: bad
            // diameter.
            if ( JobFeatureInfo != null ) {
                s.AppendFormat( " for \"{0}\", ", JobFeatureInfo.FeatureName );
                s.AppendFormat( "featureId={0}, ", JobFeatureInfo.JobFeatureId );
                s.AppendFormat( "externalId={0}"
                    , JobFeatureInfo.ExternalId );
            }

            return s.ToString();
        }

        #endregion

        #region Properties

        [DataMember]
        public string Description { get; private set; }
        [DataMember]
        public IJobFeatureInfo JobFeatureInfo { get; private set; }

        #endregion
    }
}
