/*
 * Returns, asynchronously, a spreadsheet model for the requested units.
 */
using MiviNor.Enumerations.Constants;
using System.Threading.Tasks;

namespace MiviNor.CommonMobile.Presenters.ProductView
{
	public interface IProductViewUnitsChanger
	{
		Task<SpreadSheetModel> ChangeUnits(Units units);
	}
}
