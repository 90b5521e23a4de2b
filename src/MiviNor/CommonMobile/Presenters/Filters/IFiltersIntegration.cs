/*
 * Contract for a host offering filters: whether any exist, the active units, a unit switch that
 * returns a new filter model, visibility, and lazily built filters.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.CommonMobile.Presenters.Filters
{
	public interface IFiltersIntegration
	{
		bool FiltersAvailable { get; }
		Units ActiveUnits { get; }
		FiltersPresenter.Model SwitchUnits(Units units);

		bool FiltersShown { get; set; }

	   /// <summary>
	   /// Lazy defers starting the task until Value is first read, and later reads of the same Lazy
	   /// share that task.
	   /// </summary>
	   System.Lazy<System.Threading.Tasks.Task<FiltersPresenter.Model>> Filters{ get; }
	}
}
