/*
 * Bottom panel button that switches units: its text comes from a localized string, its image from
 * the tool item view model, and its command runs that view model's switch command in the
 * background.
 */
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core.Helpers;
using MiviNor.MobilePresenters.Models;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
	public class SwitchUnitsTreeViewBottomPanel : NotifyPropertyChangedBase, ITreeViewBottomPanel
	{

        private readonly ToolItemNodeViewModel _dalViewModel;
        private ModelBase _model;
        private ICommand _command;

		public SwitchUnitsTreeViewBottomPanel(ToolItemNodeViewModel dalViewModel, ModelBase model)
		{
		    _model = model;
            _dalViewModel = dalViewModel;
		}

		public string Text
		{
			get { return Resource.SwitchTo; }
		}

		public System.Windows.Media.Imaging.BitmapImage ButtonImage
		{
            get { return _dalViewModel.SwitchToImageSource; }
		}

		public ICommand Command
		{
			get
			{
                // Created on first read and reused afterwards; each execution sets a loading
                // message and stores the long-running task that runs SwitchToCommand in the
                // model's LoadingTask.
                return _command ?? (_command = new SimpleCommand(x =>
                {
                    _model.LoadingMessage = Resource.LoadingData;
                    _model.LoadingTask = TaskHelper.StartNewLongRunning(() =>
                    {
                        _dalViewModel.SwitchToCommand.Execute(null);

                    });
                }));
			}
		}
	}
}
