using System.Collections.Generic;
using MiviNor.DataContractsInterface.RuleEngine;

namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    /// Implements the <see cref="IMachiningFeatureOperationData"/> interface
    /// </summary>
    /// <seealso cref="IMachiningFeatureOperationData" />
    public class MachiningFeatureOperationData : IMachiningFeatureOperationData
    {
        private IToolSelectorOperation _operation;
        private Dictionary<string, string> _parameters;
        private long _featureId;
        private string _featureName;

        /// <summary>
        /// Gets the Rule enumerator EditableOperation.
        /// </summary>
        /// <value>The machining operation.</value>
        public IToolSelectorOperation Operation
        {
            get { return this._operation; }
        }

        /// <summary>
        /// Gets the machining Feature name.
        /// </summary>
        /// <value>The machining Feature name.</value>
        public string FeatureName
        {
            get { return this._featureName; }
        }

        /// <summary>
        /// Gets the machining Feature identifier.
        /// </summary>
        /// <value>The machining Feature identifier.</value>
        public long FeatureId
        {
            get { return this._featureId; }
        }

        /// <summary>
        /// Gets the Feature parameters.
        /// </summary>
        /// <value>The Feature parameters.</value>
        public Dictionary<string, string> FeatureParameters
        {
            get { return this._parameters; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MachiningFeatureOperationData"/> class.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="featureId">The machining Feature identifier.</param>
        /// <param name="featureName">The machining Feature name.</param>
        /// <param name="parameters">The Feature parameters.</param>
        public MachiningFeatureOperationData(IToolSelectorOperation operation, long featureId, string featureName,
            Dictionary<string, string> parameters)
        {
            // The dictionary is stored by reference, so later changes by the caller show through
            // FeatureParameters.
            this._operation = operation;
            this._parameters = parameters;
            this._featureId = featureId;
            this._featureName = featureName;
        }
    }
}
