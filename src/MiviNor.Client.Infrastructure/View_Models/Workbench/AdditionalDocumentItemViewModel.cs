/*
 * Holds one additional document entry for binding: its owning object id, brand, description,
 * document path and icon path, plus the command run when it is clicked. DisplayText and
 * BrandedImage are computed from those properties on each read. Their setters raise no change
 * notifications, so a binding sees new values only when it reads these properties again.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.View_Models.Workbench
{
    public class AdditionalDocumentItemViewModel : NotifyObject
    {
        public long ObjectId { get; set; }

        public Brand Brand { get; set; }

        public string Description { get; set; }

        public string DocVirtualPathName { get; set; }

        public string IconVirtualPathName { get; set; }

        public bool IsDefaultIcon { get; set; }

        public SimpleCommand ClickCommand { get; set; }

        /// <summary>
        /// Adds the path in brackets only when the description has visible text. For description
        /// "Manual" and path "docs/a.pdf" this yields "Manual (docs/a.pdf)", while a blank or
        /// whitespace-only description yields just the path.
        /// </summary>
        public string DisplayText
        {
            get
            {
                return !Description.IsNullOrEmptyOrWhiteSpace()
                    ? Description + " (" + DocVirtualPathName + ")"
                    : DocVirtualPathName;
            }
        }

        public BrandedImageName BrandedImage
        {
            get
            {
                // Default icons always resolve under the MiviNor brand, whatever the entry's own
                // brand.
                return new BrandedImageName
                {
                    Brand = IsDefaultIcon ? Brand.MiviNor : Brand,
                    ImageName = IconVirtualPathName
                };
            }
        }

        public AdditionalDocumentItemViewModel(long objectId,
                Brand brand,
                string description,
                string docVirtualPathName,
                string iconVirtualPathName,
                bool isDefaultIcon,
                SimpleCommand clickCommand)
        {
            ObjectId = objectId;
            Brand = brand;
            Description = description;
            DocVirtualPathName = docVirtualPathName;
            IconVirtualPathName = iconVirtualPathName;
            IsDefaultIcon = isDefaultIcon;
            ClickCommand = clickCommand;
        }
    }
}
