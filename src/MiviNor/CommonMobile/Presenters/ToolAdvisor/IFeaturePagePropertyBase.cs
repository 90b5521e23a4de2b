/*
 * Common contract of feature page properties: title, validity and its display, visibility,
 * StartEditing, and an EditingStarted event carrying a machining feature property view model. The
 * internal variant adds units and the DAL property.
 */
using System;
using System.ComponentModel;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.DataContractsInterface.MachiningFeature;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
	public interface IFeaturePagePropertyBase : INotifyPropertyChanged
	{
		string Title { get; }
		bool IsValid { get; }
		 bool ShowIsValid { get; }
		bool IsVisible { get; set; }
		void StartEditing();

		event Action<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>> EditingStarted;
		void OnPropertyChanged(string propertyName);
	}


	/// <summary>
	/// Internal, so DalProperty is reachable only inside this assembly.
	/// </summary>
	internal interface IInternalFeaturePagePropertyBase : IFeaturePagePropertyBase, IFeaturePagePropertyWithUnits
	{
		IMachiningFeatureProperty DalProperty { get; }
	}
}
