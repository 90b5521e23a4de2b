/*
 * Mobile wrapper around a catalog search list view model that turns list selections into brand
 * choices and completes the popup's close task. Initialize must run before SelectedPartner or
 * Close is used, because both read the wrapped DalViewModel. A brand selection is recorded as a
 * recent brand and forwarded to the wrapped item's command. Close saves the catalog if nothing
 * handled the selection, then signals the close task with false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.Enumerations.Enum;
using System.Waf.Applications;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Infrastructure.AppSettings;
using MiviNor.Client.Infrastructure.View_Interfaces.Catalogs;

namespace MiviNor.CommonMobile.Presenters.BrandChoosing
{
    public class CatalogSearchListMobileViewModel : ModelBase, ICloudRecentComingSoonViewModel
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        public CatalogSearchListPageViewModel DalViewModel { get; set; }

        private CatalogItemViewModel _selectedPartner;

        public string PleaseSelectTitle { get; set; }

        public string ComingSoonTitle { get; set; }

        public string RecentTitle { get; set; }

        public string CloudTitle { get; set; }

        public Brand ChosenBrand { get; private set; }

        public CatalogSearchListMobileViewModel(IWorkflowAggregator workflowAggregator)
        {
            this.PleaseSelectTitle = Resource.PleaseSelectInitialBrand;
            this.ComingSoonTitle = Resource.ExportJobCommingSoonPartners;
            this.RecentTitle = Resource.RecentBrands;
            this.CloudTitle = Resource.CloudBrands;
            _workflowAggregator = workflowAggregator;
        }

        public void Initialize(CatalogSearchListPageViewModel dalViewModel)
        {
            DalViewModel = dalViewModel;
            // Coming-soon entries without an image name are dropped. ToList snapshots the matches
            // first, because removing from the collection while enumerating it would throw.
            foreach (var comingSoonItemViewModel in DalViewModel.ComingSoonCatalogs.OfType<ComingSoonItemViewModel>().Where(x=>string.IsNullOrEmpty(x.ImageName)).ToList())
            {
                DalViewModel.ComingSoonCatalogs.Remove(comingSoonItemViewModel);
            }
        }

        public CatalogItemViewModel SelectedPartner
        {
            // Always returns null, so no selection is ever reported back to the list.
            get { return null; }
            set
            {
                _selectedPartner = value;
                if (_selectedPartner != null)
                {
                    var brandCommand = value as BrandCatalogItemViewModel;
                    if (brandCommand != null)
                    {
                        AppLocalSettingsHandler.Default.AddRecentBrandToUserSettings(brandCommand.Brand.ToString());
                        brandCommand.ToolPressedCommand.Execute(null);

                        // The chosen brand is read from the wrapped view model's selected item
                        // after the command runs, not from value. It falls back to Brand.None when
                        // that item is not a brand.
                        ChosenBrand = (DalViewModel._selectedItem as BrandCatalogItemViewModel)?.Brand ?? Brand.None;
                    }

                    else
                    {
                        // Non-brand items are cleared and the change is raised. A request item
                        // also opens the email dialog, which is started without being awaited.
                        _selectedPartner = null;
                        OnPropertyChanged(() => SelectedPartner);
                        if (value is RequestCatalogItemViewModel)
                        {
                            ShowSendEmailDialogAndClose();
                        }
                    }
                }
            }
        }

        public override Task Close()
        {
            // When no selection was handled, the catalog is saved and the chosen brand is taken
            // from the wrapped selection. The close task is completed with false in either case.
            if (!DalViewModel.SelectionHandled)
            {
                DalViewModel.SaveCatalog();
                ChosenBrand = (DalViewModel._selectedItem as BrandCatalogItemViewModel)?.Brand ?? Brand.None;
            }
            //Closing Dialog
            DalViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(false);
            return TaskHelper.CompletedTask;
        }

        private async Task ShowSendEmailDialogAndClose()
        {
            string emailBody = Resource.RequestPublisherEmailBody.Replace("\\n", Environment.NewLine);
            SendEmailModel dataContext = new SendEmailModel() { Recepient = "info@tooldata.example", Subject = Resource.NewPublisherRequest, Text = emailBody };
            await this._workflowAggregator.ShowSendEmailDialog(dataContext);
        }
    }
}
