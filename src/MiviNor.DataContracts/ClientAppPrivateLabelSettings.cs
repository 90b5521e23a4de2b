/*
 * Holds string settings keyed by ClientAppPrivateLabelSettingType. Only the private field is a
 * data member, so the keys go on the wire as short numbers.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Data;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ClientAppPrivateLabelSettings : IClientAppPrivateLabelSettings
    {
        [DataMember]
        private Dictionary<short,string> _singleStringSettings;

        public Dictionary<ClientAppPrivateLabelSettingType,string> SingleStringSettings
        {
            // Each read builds a new dictionary from the field. Edits to the returned dictionary
            // are not stored back, and a null field gives null.
            get 
            { 
                return _singleStringSettings != null ? 
                    _singleStringSettings.ToDictionary(kv => (ClientAppPrivateLabelSettingType)kv.Key, kv => kv.Value) : null;
            }
            // Copies the given dictionary into a new short-keyed one, so later changes to the
            // caller's dictionary do not reach this object. Null clears the field.
            set 
            {
                _singleStringSettings = value == null ? null :
                    value.ToDictionary(kv => (short)kv.Key, kv => kv.Value);
            }
        }
    }
}
