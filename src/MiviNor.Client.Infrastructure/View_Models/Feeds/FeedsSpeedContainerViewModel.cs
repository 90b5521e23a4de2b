/*
 * Wraps a feeds-and-speeds data view model in a dialog, supplying the title, icon and OK/Default
 * commands while the data itself lives in DataViewModel. DataViewModel has to be assigned before
 * Title is read or a command runs, since both dereference it. Show and Close each look up the
 * window popup service and open or close a dialog whose content is this object.
 */
using System.Windows.Media.Imaging;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.ViewModels.Feeds;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Interface;
using System.Windows.Input;

namespace MiviNor.Client.Infrastructure.View_Models.Feeds
{
    public class FeedsSpeedContainerViewModel : NotifyObject
    {
        #region Fields
        // ReSharper disable once InconsistentNaming
        private ICommand _okCommand;
        private ICommand _defaultCommand;

        #endregion

        #region Properties

        public BitmapImage MiviNorIcon => StaticImageResource.MiviNorIcon;

        public IFeedsSpeedsViewModel<IFeedsAndSpeedsDataModel> DataViewModel
        { get; set; }

        public string Title
        {
            // Reads DataViewModel.ModelInfo.Name, so a null DataViewModel makes this getter throw.
            get { return $"{Resource.FeedsAndSpeeds} - {DataViewModel.ModelInfo.Name}"; }
        }

        /// <summary>
        /// OK saves and then closes; Default resets values but leaves the dialog open.
        /// </summary>
        public ICommand OkCommand { get { return _okCommand ?? (_okCommand = new SimpleCommand(this.HandleOk)); } }
        public ICommand DefaultCommand { get { return _defaultCommand ?? (_defaultCommand = new SimpleCommand(this.ResetToDefault)); } }
        #endregion

        private void ResetToDefault(object parameters)
        {
            // Reset is left entirely to the data view model.
            DataViewModel.RequestResetDefaults();
        }

        private void ExecuteOk(object parameters)
        {
            Close();
        }

        private void HandleOk(object parameters)
        {
	        // Save runs before Close, so if SaveData throws the dialog stays open.
	        DataViewModel.SaveData();
	        Close();
        }

        public void Show()
        {
            var winService = ApplicationObjectsProvider.Instance.Get<IWindowPopupService>();
            winService.ShowDialog(this);
        }

        public void Close()
        {
            var winService = ApplicationObjectsProvider.Instance.Get<IWindowPopupService>();
            winService.CloseDialog(this);
        }
    }
}
