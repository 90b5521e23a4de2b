/*
 * Lists node kinds; Node is zero and so is the default.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum NodeType
	{
		Node = 0,
		Module = 1,
	}
}
