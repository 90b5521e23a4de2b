/*
 * Holds a material number for display and gives the view a click command that asks the branding
 * item to open the current hyperlink, which defaults to the material number.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View;

namespace MiviNor.Client.Infrastructure.View_Models.Artwork
{
    public class MaterialNumberViewModel : ViewModelBase
    {
        private readonly ClientBrandingItem _brandItem;
        private SimpleCommand _clickCommand;

        /// <summary>Without a hyperlink the brand is handed the material number itself to open.</summary>
        public MaterialNumberViewModel(ClientBrandingItem brandItem, string materialNumber, string hyperlink = null)
        {
            MaterialNumber = materialNumber;
            Hyperlink = hyperlink ?? materialNumber;
            _brandItem = brandItem;
        }
        
        public string MaterialNumber { get; }
        public string Hyperlink { get; set; }
        /// <summary>
        /// The command is created on first read and then reused. It reads Hyperlink only when
        /// clicked, so a value assigned after construction is the one opened.
        /// </summary>
        public SimpleCommand ClickCommand => _clickCommand ?? (_clickCommand = new SimpleCommand(OnClick));
        
        private void OnClick(object obj)
        {
            _brandItem.OpenHyperlink(Hyperlink);
        }
  }
}
