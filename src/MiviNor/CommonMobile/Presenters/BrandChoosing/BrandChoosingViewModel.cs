/*
 * Drives a brand-picker popup. It builds a fixed list of brand tiles, each with its own click
 * command, and hands the user's pick to callers through BrandChosenTask. Brand tiles route their
 * clicks to ChooseBrand, which asks the view to close and then completes the task. Close completes
 * the task with Brand.None when the picker may be dismissed. The final tile does not choose a
 * brand; it opens an email dialog through the workflow aggregator.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.CommonMobile.Presenters.BrandChoosing
{
    [Obsolete]
    public class BrandChoosingViewModel : ModelBase
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        /// <summary>
        /// Completed at most once through TrySetResult, so whichever of ChooseBrand or a closable
        /// Close runs first fixes the result, and later calls are ignored.
        /// </summary>
        private readonly TaskCompletionSource<Brand> _brandChosenTaskCompletionSource;

        private string _prompt;
        private string _title;

        public event EventHandler ShouldClosePopup;

        /// <summary>
        /// The delegate is copied to a local before the null check, so a subscriber removed between
        /// the check and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnShouldClosePopup()
        {
            var handler = ShouldClosePopup;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// True only when the caller is the main screen. From the splash screen, Close leaves
        /// BrandChosenTask pending, so a brand has to be picked.
        /// </summary>
        public bool IsClosable { get; set; }

        public string Prompt
        {
            get { return _prompt; }
            set
            {
                if (_prompt != value)
                {
                    _prompt = value;
                    OnPropertyChanged("Prompt");
                }
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public IList<BrandItem> Brands { get; set; }

        public class BrandItem
        {
            public string Id { get; set; }

            public string Image { get; set; }

            public string Text { get; set; }

            public bool IsComingSoon { get; set; }

            /// <summary>
            /// Derived from IsComingSoon, so coming-soon tiles are disabled without a separate
            /// flag.
            /// </summary>
            public bool IsEnabled { get{ return !IsComingSoon; } }
            public ICommand ClickCommand { get; internal set; }

            /// <summary>
            /// Runs the tile's own command with the tile as parameter; brand tiles ignore the
            /// parameter because the brand is captured when the command is built.
            /// </summary>
            public void Click()
            {
               ClickCommand.Execute(this);
            }

        }

        public Task<Brand> BrandChosenTask { get; private set; }

        /// <summary>
        /// For example, caller SplashScreen gives the Welcome title and IsClosable false, while
        /// MainScreen gives the manufacturer title and IsClosable true.
        /// </summary>
        public BrandChoosingViewModel(IWorkflowAggregator workflowAggregator, BrandChoiceCaller caller)
        {
            _workflowAggregator = workflowAggregator;
            _prompt = Resource.PleaseSelectInitialBrand;
            _title = caller == BrandChoiceCaller.SplashScreen ? Resource.Welcome : Resource.ChooseYourManufacturer;

            // The task is taken here once, so BrandChosenTask can be handed out before any tile is
            // clicked.
            _brandChosenTaskCompletionSource = new TaskCompletionSource<Brand>();
            BrandChosenTask = _brandChosenTaskCompletionSource.Task;

            IsClosable = caller == BrandChoiceCaller.MainScreen;

            // Tiles are added in list order: six selectable brands, then three coming-soon tiles,
            // then the request tile last.
            Brands = new System.Collections.ObjectModel.ObservableCollection<BrandItem>();
            Brands.Add(CreateBrandItem(Brand.General));
            Brands.Add(CreateBrandItem(Brand.Talrodex));
            Brands.Add(CreateBrandItem(Brand.PELRITO));
            Brands.Add(CreateBrandItem(Brand.Melvirix));
            Brands.Add(CreateBrandItem(Brand.Pioneer));
            Brands.Add(CreateBrandItem(Brand.Syviza));
            // Coming-soon tiles reuse CreateBrandItem for the command and Id, then overwrite the
            // image with their own logo path.
            BrandItem raptorBrand = CreateBrandItem(Brand.Quavarix);
            raptorBrand.IsComingSoon = true;
            raptorBrand.Image = "/Icons/FromDesktop/resources/raptor_logo_startmenu.png";
            Brands.Add(raptorBrand);
            BrandItem destinyBrand = CreateBrandItem(Brand.Quavarix);
            destinyBrand.IsComingSoon = true;
            destinyBrand.Image = "/Icons/FromDesktop/resources/peldator_logo_startmenu.png";
            Brands.Add(destinyBrand);
            BrandItem ewsBrand = CreateBrandItem(Brand.None);
            ewsBrand.IsComingSoon = true;
            ewsBrand.Image = "/Icons/FromDesktop/resources/ews_logo_startmenu.png";
            Brands.Add(ewsBrand);

            BrandItem newPublisherRequestBrand = new BrandItem()
            {
                Text = Resource.RequestNewPublisher,
                Id = "RequestNew",
                ClickCommand = new SimpleCommand(x =>
                {
                    // The resource holds literal backslash-n sequences, which are turned into real
                    // line breaks for the email body.
                    string emailBody = Resource.RequestPublisherEmailBody.Replace("\\n", Environment.NewLine);
                    SendEmailModel dataContext = new SendEmailModel() { Recepient = "info@tooldata.example", Subject = Resource.NewPublisherRequest, Text = emailBody };
                    // This tile neither closes the popup nor completes BrandChosenTask.
                    _workflowAggregator.ShowSendEmailDialog(dataContext);
                })
            };
            Brands.Add(newPublisherRequestBrand);
        }

        public override Task Close()
        {
            // The base close runs in every case; only a closable picker then resolves
            // BrandChosenTask, with Brand.None meaning no choice.
            base.Close();
            if (IsClosable)
            {
                _brandChosenTaskCompletionSource.TrySetResult(Brand.None);
            }
            return TaskHelper.CompletedTask;
        }

        private ICommand CreateCommandFor(CatalogItemViewModel catalogItemViewModel)
        {
            var brandCatalogViewModel = catalogItemViewModel as BrandCatalogItemViewModel;
            if (brandCatalogViewModel != null)
            {
                return new SimpleCommand(x => ChooseBrand(brandCatalogViewModel.Brand));
            }
            else
            {
                return new SimpleCommand(x =>
                {
                });
            }
        }

        /// <summary>
        /// Maps each known brand to its logo path and builds a tile whose command captures that
        /// brand. Any other Brand value throws InvalidOperationException, so a new enum member
        /// needs a case here before it can be listed.
        /// </summary>
        private BrandItem CreateBrandItem(Brand brand)
        {
            string image;

            switch (brand)
            {
                case Brand.Talrodex:
                    image = "/Icons/FromDesktop/resources/talrodex_logo_startmenu.png";
                    break;
                case Brand.PELRITO:
                    image = "/Icons/FromDesktop/resources/pelrito_logo_startmenu.png";
                    break;
                case Brand.Syviza:
                    image = "/Icons/FromDesktop/resources/dalnovel_logo_startmenu.png";
                    break;
                case Brand.Pioneer:
                    image = "/Icons/FromDesktop/resources/zennelia_logo_startmenu.png";
                    break;
                case Brand.Melvirix:
                    image = "/Icons/FromDesktop/resources/melvirix_logo_startmenu.png";
                    break;
                case Brand.Quavarix:
                    image = "/Icons/FromDesktop/resources/fenrivex_logo_startmenu.png";
                    break;
                case Brand.General:
                    image = "/Icons/FromDesktop/resources/fenrivex_logo_startmenu.png";
                    break;
                case Brand.None:
                    image = "";
                    break;
                default:
                    throw new InvalidOperationException("Wrong Brand argument!");
            }

            return
                new BrandItem()
                {
                    Image = image,
                    ClickCommand = new SimpleCommand(x => ChooseBrand(brand)),
                    Id = brand.ToString()
                };
        }

        /// <summary>
        /// ShouldClosePopup is raised before the task is completed, so the close request goes out
        /// before anything awaiting BrandChosenTask is released.
        /// </summary>
        public void ChooseBrand(Brand brand)
        {
            OnShouldClosePopup();
            _brandChosenTaskCompletionSource.TrySetResult(brand);
        }
    }
}
