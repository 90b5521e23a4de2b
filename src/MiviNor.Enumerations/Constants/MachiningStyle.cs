/*
 * Lists machining styles numbered 1 to 16 after Undefined; each name, including the short codes,
 * has its own value.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum MachiningStyle
	{
		Undefined = 0,
		Light = 1,
		General = 2,
		Heavy = 3,
		Moderate = 4,
		HighProductivity = 5,
		ForceMinimizing = 6,
		Finishing = 7,
		Roughing = 8,
		RoughingAndFinishing = 9,
		Conservative = 10,
		Normal = 11,
		Agressive = 12,
		Medium = 13,
		LC = 14,
		MC = 15,
		HM = 16,
	}
}
