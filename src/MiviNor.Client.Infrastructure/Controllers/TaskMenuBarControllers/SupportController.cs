/*
 * Builds the Help tile and its popup with the about dialog, the CAPL tutorial video, the branded
 * tutorial video, technical information and, when configured, live chat. GetPopupItems reads the
 * application configuration and the selected brand on every call, so the entries follow the
 * current branding. The video and chat commands open a URL through ProcessMobile.Start. The about
 * and technical information commands go through the application actions of the activity passed to
 * the constructor. Unlike the other menu commands, none of these handlers checks CanNavigate
 * first.
 */
#region

using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.ImageResources;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

#endregion

namespace MiviNor.Client.Infrastructure.Controllers.TaskMenuBarControllers
{
    public class SupportController : IMenuBarItems
    {
        MenuBarItemViewModel _helpBarItem;
        readonly IActivity _activity;

        /// <summary>
        /// Takes the activity directly, whereas the job and cart controllers take an application
        /// context and ask it for the activity.
        /// </summary>
        public SupportController(IActivity activity)
        {
            _activity = activity;
        }

        public MenuBarItemViewModel GetMenuBarTile()
        {
            return _helpBarItem ?? (_helpBarItem = new MenuBarItemViewModel(this)
            {
                UniqueId = "TaskMenuBarHelpButton",
                Name = Resource.Help,
                Visible = true,
                Image = StaticImageResource.TaskMenuBarHelp
            });
        }

        public IEnumerable<MenuItemViewModel> GetPopupItems()
        {
            // The configuration is fetched from the global provider each time the popup opens, and
            // it is used without a null check here.
            IApplicationConfiguration applicationConfiguration = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>();

            // Every entry here is always added; Visible decides whether it shows. The CAPL video
            // needs a non-blank private-label URL, the brand video needs a selected brand with a
            // non-blank URL, and technical information needs the selected brand to be
            // Brand.DalraLix. In the Mc app the brand's display name plus a trailing space fills
            // the title placeholder; otherwise it is empty.
            var itemList = new List<MenuItemViewModel>
            {
                new MenuItemViewModel
                {
                    UniqueId = "AboutSupportButton",
                    Name = Resource.AboutToolSelectorMenuTitle,
                    Image = StaticImageResource.TaskMenuBarSupport,
                    IsEnabled = true,
                    Visible = true,
                    SelectedCommand = new SimpleCommand(OnShowAboutDialog)
                },
                new MenuItemViewModel
                {
                    UniqueId = "CaplTutorialVideosButton",
                    Name = Resource.CaplTechnicalTutorialVideos,
                    Image = StaticImageResource.TaskMenuBarVideo,
                    IsEnabled = true,
                    Visible = applicationConfiguration.AppIdentity.GetPrivateLabelSettingValue(ClientAppPrivateLabelSettingType.CAPLCloudSupportTutorialVideoWeb)
                                .IsNullOrEmptyOrWhiteSpace() == false,
                    SelectedCommand = new SimpleCommand(OnShowCaplTutorialVideo)
                },
                new MenuItemViewModel
                {
                    UniqueId = "TechnicalTutorialVideosButton",
                    Name = applicationConfiguration.AppIdentity.PrivateLabel.IsMcApp() ?
                        string.Format(Resource.BrandedTechnicalTutorialVideos, ClientBranding.Instance.SelectedBrand != null ? ClientBranding.Instance.SelectedBrand.Brand.ToDisplayName() + " " : string.Empty) :
                        string.Format(Resource.BrandedTechnicalTutorialVideos, string.Empty),
                    Image = StaticImageResource.TaskMenuBarVideo,
                    IsEnabled = true,
                    Visible = ClientBranding.Instance.SelectedBrand != null && ClientBranding.Instance.SelectedBrand.TutorialVideoURL.IsNullOrEmptyOrWhiteSpace() == false,
                    SelectedCommand = new SimpleCommand(OnShowTutorialVideo)
                },
                new MenuItemViewModel
                {
                    UniqueId = "TechnicalInformationButton",
                    Name = Resource.TechnicalInformation,
                    Image = StaticImageResource.TaskMenuBarTips,
                    IsEnabled = true,
                    Visible = ClientBranding.Instance.SelectedBrand != null && ClientBranding.Instance.SelectedBrand.Brand == Brand.DalraLix,
                    SelectedCommand = new SimpleCommand(OnShowTechnicalInformation)
                }
            };

            // Live chat is the one entry that is added only conditionally rather than hidden
            // through Visible. The check uses IsNullOrEmpty, so a whitespace-only URL still adds
            // the entry.
            if (!applicationConfiguration.AppIdentity.LiveChatUrl.IsNullOrEmpty())
            {
                itemList.Add(new MenuItemViewModel
                {
                    UniqueId = "ChatWithLiveAgentButton",
                    Name = Resource.ChatWithLiveAgent,
                    Image = StaticImageResource.TaskMenuBarChat,
                    IsEnabled = true,
                    Visible = true,
                    SelectedCommand = new SimpleCommand(OnLiveChat)
                });
            }

            return itemList;
        }

        private void OnShowTechnicalInformation(object obj)
        {
            // Shows the technical information page. The entry is only visible when the selected
            // brand is Brand.DalraLix.
            _activity.ApplicationActions.ShowTechnicalInformation();
        }

        void OnShowAboutDialog(object param)
        {
            // Shows the about message through the application actions.
            _activity.ApplicationActions.ShowAboutMessage();
        }

        void OnShowTutorialVideo(object param)
        {
            // The selected brand is read at click time. The entry is only visible when a brand
            // with a non-blank URL is selected.
            ProcessMobile.Start(ClientBranding.Instance.SelectedBrand.TutorialVideoURL);
        }

        void OnShowCaplTutorialVideo(object param)
        {
            // The setting that decided visibility is read again at click time. The handler stops
            // if the configuration is missing or the URL is blank.
            IApplicationConfiguration applicationConfiguration = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>();

            if (applicationConfiguration == null)
            {
                return;
            }

            string caplTutorialVideoWeb = applicationConfiguration.AppIdentity.GetPrivateLabelSettingValue(ClientAppPrivateLabelSettingType.CAPLCloudSupportTutorialVideoWeb);

            if (caplTutorialVideoWeb.IsNullOrEmptyOrWhiteSpace())
            {
                return;
            }

            // The event is tracked only after both checks pass, just before the page opens.
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(Enumerations.Mcd.AnalyticsActivityName.CaplCloudSupportTutorialWebsite, Enumerations.Mcd.AnalyticsActivityName.TaskMenuBar);

            ProcessMobile.Start(caplTutorialVideoWeb);
        }

        void OnLiveChat(object param)
        {
            IApplicationConfiguration applicationConfiguration = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>();
            // The URL is checked again at click time before it is opened.
            if (!applicationConfiguration.AppIdentity.LiveChatUrl.IsNullOrEmpty())
            {
                ProcessMobile.Start(applicationConfiguration.AppIdentity.LiveChatUrl);
            }
        }
    }
}
