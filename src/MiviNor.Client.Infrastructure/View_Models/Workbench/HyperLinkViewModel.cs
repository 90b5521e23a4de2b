/*
 * Immutable hyperlink item for binding. The link text, target URL, click command and document type
 * are fixed in the constructor, and the type defaults to TechnicalDocType.Flag when none is
 * passed.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.View_Models.Workbench
{
    public class HyperLinkViewModel : NotifyObject
    {
        public string HyperLinkText { get; }

        public string LinkUrl { get; }

        public SimpleCommand HyperLinkClickCommand { get; }

        public TechnicalDocType TechnicalDocType { get; }


        public HyperLinkViewModel(string linkText, string linkUrl, SimpleCommand command, TechnicalDocType docType = TechnicalDocType.Flag)
        {
            HyperLinkText = linkText; LinkUrl = linkUrl; HyperLinkClickCommand = command; TechnicalDocType = docType;
        }
    }
}
