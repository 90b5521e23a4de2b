/*
 * Copies the sequence and feature parameters out of a machining feature sequence, rejecting input
 * where either is missing. Validation happens only in the constructor and both properties are
 * get-only, so a constructed instance keeps the references it was given.
 */
using System;
using System.Collections.Generic;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Data
{
    /// <summary>
    ///     Implements the <see cref="IMachiningFeatureSequenceInfo" />
    /// </summary>
    /// <seealso cref="IMachiningFeatureSequenceInfo" />
    public class MachiningFeatureSequenceInfo : IMachiningFeatureSequenceInfo
    {
        public MachiningFeatureSequenceInfo(IMachiningFeatureSequence featureSequence)
        {
            if (featureSequence == null)
            {
                throw new ArgumentNullException(nameof(featureSequence));
            }

            // A null sequence or null parameter dictionary raises InvalidOperationException rather
            // than ArgumentNullException, which is used only for a null argument.
            if (featureSequence.Sequence == null || featureSequence.FeatureParameters == null)
            {
                throw new InvalidOperationException("Machining feature sequence information not provided");
            }

            Sequence = featureSequence.Sequence;
            FeatureParameters = featureSequence.FeatureParameters;
        }

        /// <summary>
        /// Gets the sequence.
        /// </summary>
        /// <value>The sequence.</value>
        public IToolSelectorSequenceExt Sequence { get; }

        /// <summary>
        /// Gets the feature parameters.
        /// </summary>
        /// <value>The feature parameters.</value>
        public Dictionary<string, string> FeatureParameters { get; }
    }
}
