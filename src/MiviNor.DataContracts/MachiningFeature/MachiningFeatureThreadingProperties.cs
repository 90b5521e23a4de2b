/*
 * Holds one thread size entry for a machining feature: its value and description, nominal
 * diameter, Tpi and thread percentage, all fixed at construction by the private setters.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.DataContracts.MachiningFeature
{
    [DataContract(Namespace = "MiviNor.DataContracts.MachiningFeature")]
    public class MachiningFeatureThreadingProperties : IMachiningFeatureThreadingProperties
    {
        public MachiningFeatureThreadingProperties(string threadSizeValue, string threadSizeDesc, decimal nominalDiameter, decimal tpi, decimal threadPercentage)
        {
            ThreadSizeValue = threadSizeValue;
            ThreadSizeDesc = threadSizeDesc;
            NominalDiameter = nominalDiameter;
            Tpi = tpi;
            ThreadPercentage = threadPercentage;
        }

        [DataMember]
        public string ThreadSizeValue { get; private set; }

        [DataMember]
        public string ThreadSizeDesc { get; private set; }

        [DataMember]
        public decimal NominalDiameter { get; private set; }

        [DataMember]
        public decimal Tpi { get; private set; }

        [DataMember]
        public decimal ThreadPercentage { get; private set; }

        /// <summary>
        /// For example, description M6, diameter 6 and Tpi 4.23 give 'M6', Nd=6, Tpi=4.23.
        /// ThreadSizeValue and ThreadPercentage are left out, and decimals follow the current
        /// culture's format.
        /// </summary>
        public override string ToString()
        {
            return string.Format("'{0}', Nd={1}, Tpi={2}", ThreadSizeDesc, NominalDiameter, Tpi);
        }
    }
}
