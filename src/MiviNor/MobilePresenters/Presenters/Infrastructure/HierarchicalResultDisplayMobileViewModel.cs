/*
 * Wraps the result messages view model and builds its spreadsheet once in the constructor. The
 * single column header is the dialog's caption, read at construction time.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.MobilePresenters.Presenters.Infrastructure
{
    /// <summary>
    /// Mobile model of the result messages dialog: one spreadsheet column of messages, each
    /// followed by the messages under it.
    /// </summary>
    public class HierarchicalResultDisplayMobileViewModel : ModelBase
    {
        public HierarchicalResultDisplayMobileViewModel(HierarchalResultDisplayViewModel dalViewModel)
        {
            DalViewModel = dalViewModel;
            // Only one column is defined, so each row holds just the message text, and the header
            // text is copied from Caption here.
            var columns = new List<SpreadsheetColumnDefinition<RequestResultMessageViewModel>>
            {
                new SpreadsheetColumnDefinition<RequestResultMessageViewModel>(x => x.Message)
                {
                    Header = dalViewModel.Caption,
                    IsVisible = true
                }
            };
            // SpreadSheet is assigned only here, so a later change to ResultMessages does not
            // rebuild it.
            SpreadSheet = new SpreadsheetFromDalModelCreator<RequestResultMessageViewModel>(null, columns)
                .CreateSpreadsheetFromListOfKeyValueModels(dalViewModel.ResultMessages);
        }

        public HierarchalResultDisplayViewModel DalViewModel { get; }

        public SpreadSheetModel SpreadSheet { get; }
    }
}
