/*
 * Formats a material's HB and HRC hardness limits into display strings once, at construction, so
 * later changes to the material's limits do not show in HB or HRC.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class MaterialDescriptionItem : IMaterialDescriptionItem
    {
        IMaterialDescription _material;
	    string _hb;
	    string _hrc;

	    public IMaterialDescription Material { get { return _material; } }
	    public string HB { get { return _hb; } }
	    public string HRC { get { return _hrc; } }

        /// <summary>
        /// Material must not be null, because UpdateHardness reads its limits immediately.
        /// </summary>
        public MaterialDescriptionItem(IMaterialDescription material)
        {
            _material = material;
            UpdateHardness();
        }

        void UpdateHardness()
        {
            // Both limits give "180 - 250", only a high limit gives "< 250", only a low one gives
            // "> 180", and neither gives "-". Each limit is cast to int before formatting.
            if(_material.HBLowLimit != null && _material.HBHighLimit != null)
            {
                _hb = string.Format("{0} - {1}", (int)(_material.HBLowLimit ?? -1), (int) (_material.HBHighLimit ?? -1));
            }
            else if(_material.HBHighLimit != null)
            {
                _hb = string.Format("< {0}", (int) (_material.HBHighLimit ?? -1));
            }
            else if(_material.HBLowLimit != null)
            {
                _hb = string.Format("> {0}", (int) (_material.HBLowLimit ?? -1));
            }
            else
            {
                _hb = "-";
            }

            // HRC follows the same four cases independently of HB, so one can be "-" while the
            // other shows a range.
            if (_material.HRCLowLimit != null && _material.HRCHighLimit != null)
            {
                _hrc = string.Format("{0} - {1}", (int)(_material.HRCLowLimit ?? -1), (int)(_material.HRCHighLimit ?? -1));
            }
            else if (_material.HRCHighLimit != null)
            {
                _hrc = string.Format("< {0}", (int)(_material.HRCHighLimit ?? -1));
            }
            else if (_material.HRCLowLimit != null)
            {
                _hrc = string.Format("> {0}", (int)(_material.HRCLowLimit ?? -1));
            }
            else
            {
                _hrc = "-";
            }
        }
    }
}
