/*
 * Lists filter selection kinds numbered 0 to 23, with SelectOr at zero; None is 10, so an unset
 * value reads as SelectOr rather than None.
 */
namespace MiviNor.Enumerations.Constants
{
	public enum FilterSelectType
	{
		SelectOr = 0,
		SelectAnd = 1,
		SelectOne = 2,
		SelectCheck = 3,
		NumericalOperators = 4,
		EnterValueInRange = 5,
		In = 6,
		NotIn = 7,
		Normal = 8,
		MultiSelectable = 9,
		None = 10,
		Multi = 11,
		Single = 12,
		InList = 13,
		LessThanOrEqual = 14,
		GreaterThanOrEqual = 15,
		Between = 16,
		ShowCount = 17,
		MultiUnion = 18,
		One = 19,
		NoneOrOne = 20,
		Checkboxes = 21,
		MultipleSelection = 22,
		Equals = 23,
	}
}
