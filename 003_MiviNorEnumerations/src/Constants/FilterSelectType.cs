namespace MiviNor.Enumerations.Constants
{
	/// <summary>
	/// SelectOr is zero, so it is the default selection type.
	/// </summary>
	public enum FilterSelectType
	{
		SelectOr = 0,
		SelectAnd = 1,
		SelectOne = 2,
		SelectCheck = 3,
		NumericalOperators = 4,
		EnterValueInRange = 5,
	}
}
