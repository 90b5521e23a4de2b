/*
 * Builds and configures the mobile client's inversion-of-control container and handles errors for
 * the whole app. Initialize creates a TinyIoC-backed container once, and RegisterTypesInContainer
 * fills it with business, brand, session, client and view registrations. Most registrations are
 * factory lambdas that read from ApplicationObjectsProvider or other registrations when resolved,
 * not at registration time. The same container is shared through the static Container property and
 * ApplicationObjectsProvider.Container. SetupCulture picks the UI language and the formatting
 * culture. The exception helpers walk inner-exception chains to decide whether to hide an error,
 * log it, or turn it into a notification view model.
 */
using System;
using TinyIoC;
using TinyMessenger;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Globalization;
using System.ServiceModel.Channels;
using MiviNor;
using MiviNor._Stubs;
using MiviNor.Brands.Ixrivik;
using MiviNor.Brands.Dalnovel;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Controllers.Helpers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.Client.Infrastructure.View_Interfaces.Catalogs;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.Views.Workpiece;
using MiviNor.Client.UI.Services;
using MiviNor.Client.UI.Views;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.BrandChoosing;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Presenters.QuickSearch;
using MiviNor.API;
using MiviNor.API.Provider;
using MiviNor.API.Provider.ToolItemsProvider;
using MiviNor.Client.BrandInterface;
using MiviNor.Client.Infrastructure.AppSettings;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.MobilePresenters.Branding;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.Core.Helpers;
using MiviNor.Common.DrateDex;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Data;
using MiviNor.Enumerations.Oav;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.Provider;
using MiviNor.Client.ImageResources;
using MiviNor.MobilePresenters.Interfaces;
using MiviNor.Mobile.CommonPCL.Interfaces;
using System.Security.Authentication;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Constants;
using ISession = MiviNor.Interface.ISession;
using IMessageBox = MiviNor.Client.Infrastructure.View.IMessageBox;
using Activity = MiviNor.Client.Infrastructure.Activities.Activity;
using EnumDescription = MiviNor.Enumerations.Oav.EnumDescription;
using LocalFilePathHandler = MiviNor.Common.LocalFilePathHandler;

namespace MiviNor.CommonMobile
{
    public static class Bootstrapper
    {
        /// <summary>
        /// Set by RegisterTypesInContainer or the Container setter.
        /// CreateNotificationScreenViewModel reads this field directly, so a ContainerFactoryMethod
        /// override does not reach it.
        /// </summary>
        private static IIocContainer _container;

        /// <summary>
        /// For testing purposes
        /// </summary>
        public static Func<IIocContainer> ContainerFactoryMethod;

        /// <summary>
        /// Writes an exception to the debug trace
        /// </summary>
        public static Action<Exception> WriteTraceHandler;

        /// <summary>
        /// Allows retрieving registered types from DAL and CommonPresenters layers
        /// For 'Presenters' project, use 'ApplicationObjectsProvider'
        /// </summary>
        public static IIocContainer Container
        {
            // A non-null ContainerFactoryMethod takes precedence. While it is set, the setter
            // still writes _container, but the getter never returns that value.
            get
            {
                if (ContainerFactoryMethod != null)
                    return ContainerFactoryMethod();
                return Bootstrapper._container;
            }
            set { Bootstrapper._container = value; }
        }

        /// <summary>
        /// Sets Resource.Culture from the stored user language and passes the language to
        /// ServiceWrapper.DefaultConfiguration. It then applies the UI culture, optionally patched
        /// to 24-hour time, as the current thread's formatting culture.
        /// </summary>
        public static void SetupCulture(IFormatHelper platformHelper)
        {
            // try tо use user-based setting for language. If it has not yet been set, use default one
            string language = UserSettings.Language;
            if (!string.IsNullOrEmpty(language))
            {
                // The CultureInfo constructor throws for a name it does not recognise. That
                // exception is swallowed, so Resource.Culture keeps its previous value.
                try
                {
                    Resource.Culture = new CultureInfo(language);
                }
                catch (Exception)
                {// not localized language -> fallback to default language
                }
            }

            // Reached when no language is stored, when the stored name was rejected, or when an
            // earlier culture already exists. Only the null case is filled in, using the device UI
            // culture.
            if (Resource.Culture == null)
                Resource.Culture = CultureInfo.CurrentUICulture;


            if (string.IsNullOrEmpty(language))
            {
                // try to detect language from culture
                // we face with lazy intialization issues, so set default -> detect -> set original
                // as a result we may changecontrols' language twice
                CultureInfo oldCulture = CultureInfo.CurrentUICulture;
                // Detection reads the default thread UI culture, so it is pointed at
                // Resource.Culture for the call. Afterwards it is set to the culture captured from
                // the current thread.
                CultureInfo.DefaultThreadCurrentUICulture = Resource.Culture;
                LanguageId detected = CommonUtil.GetLanguageIdForCurrentCulture();
                CultureInfo.DefaultThreadCurrentUICulture = oldCulture;
                // The service configuration needs the language's description string, not the
                // LanguageId enum value.
                ServiceWrapper.DefaultConfiguration.Language = EnumDescription.Description(detected);
            }
            else
                ServiceWrapper.DefaultConfiguration.Language = language;

            // format helper may be not passed
            if (platformHelper == null)
                return;

            // Clone returns a writable copy. The culture returned by CurrentUICulture may be
            // read-only, and assigning its date patterns would then throw.
            var cultureInfo = (CultureInfo)CultureInfo.CurrentUICulture.Clone();
            var dateFormat = cultureInfo.DateTimeFormat;

            if (platformHelper.Force24HourFormat)
            {
                dateFormat.FullDateTimePattern = PatchTimeFormatTo24H(dateFormat.FullDateTimePattern);
                dateFormat.LongTimePattern = PatchTimeFormatTo24H(dateFormat.LongTimePattern);
                dateFormat.ShortTimePattern = PatchTimeFormatTo24H(dateFormat.ShortTimePattern);
            }

            // Only CurrentCulture, which controls formatting, is replaced, and only on the calling
            // thread. This happens even without the 24-hour patch, so formatting then follows the
            // UI culture.
            Thread.CurrentThread.CurrentCulture = cultureInfo;
        }

        /// <summary>
        /// Turns 12-hour hour specifiers into 24-hour ones and removes the AM/PM designator. For
        /// example, "h:mm:ss tt" becomes "H:mm:ss " after the replacements, and then "H:mm:ss"
        /// after TrimEnd. Likewise, "hh:mm tt" becomes "HH:mm".
        /// </summary>
        private static string PatchTimeFormatTo24H(string source)
        {
            return source.Replace('h', 'H').Replace("t", "").TrimEnd();
        }

        /// <summary>
        /// After the first call, RegisterTypesInContainer has set Container, so later calls return
        /// that same container without registering anything again. When a factory method is
        /// installed, a fresh container is built on every call.
        /// </summary>
        public static IIocContainer Initialize(ApplicationConfiguration settings = null)
        {
            if (ContainerFactoryMethod == null && Container != null)
                return Container;
            
            // The private label is applied before logging, so the logged settings already include
            // it. A fresh configuration has no identity yet; the brand settings then decide.
            settings.SetPrivateLabelAndBrand(settings.AppIdentity?.PrivateLabel.ToString(), null);
            // This call runs after SetPrivateLabelAndBrand, so the logged settings already include
            // the chosen private label and brand.
            Logger.Log.Info("CurrentSettings: " + settings, new object[0]);

            // Registration also assigns the static Container, and the early return in later calls
            // depends on that assignment.
            TinyIocWrapper container = new TinyIocWrapper();
            RegisterTypesInContainer(container, settings);

            return container;
        }

        /// <summary>
        /// Groups a brand's name, its plugin type and a factory that builds an IBranding from a
        /// ClientBrandingItem.
        /// </summary>
        internal class BrandDef
        {
            public string Name;
            public Type Plugin;
            public Func<ClientBrandingItem, IBranding> BrandingCtor;

            public BrandDef(string name, Type plugin, Func<ClientBrandingItem, IBranding> ctor)
            {
                Name = name;
                Plugin = plugin;
                BrandingCtor = ctor;
            }
        }

        /// <summary>
        /// Makes each brand's catalog plugin resolvable as IBrandCatalog under the brand's name. It
        /// also records which branding type each Brand uses in the static
        /// WorkflowAggregatorBase.BrandingsByBrand map.
        /// </summary>
        private static void RegisterBrandPlugins(IIocContainer container)
        {
            // IxrivikPlugin is also resolvable directly as a single shared instance, besides its
            // named IBrandCatalog registration.
            container.RegisterAsSingleton<IxrivikPlugin>();

            #region local method

            // Uses indexer assignment on the map, so registering the same brand again overwrites
            // its branding type instead of throwing.
            void registerBrand<TPlugin, TBranding>(Brand brand, string name)
                where TPlugin : class, IBrandCatalog
            {
                container.Register<IBrandCatalog, TPlugin>(name);
                WorkflowAggregatorBase.BrandingsByBrand[brand] = typeof(TBranding);
            }

            #endregion local method

            // The string names passed here are the keys used to resolve a named IBrandCatalog.
            registerBrand<IxrivikPlugin, IxriVikBranding>(Brand.Ixrivik, "Ixrivik");
            registerBrand<DalnovelPlugin, DalnovelBranding>(Brand.Dalnovel, "Dalnovel");
        }


        /// <summary>
        /// The order matters. Both static container references are assigned first, so code that
        /// resolves through Container or ApplicationObjectsProvider during or after registration
        /// sees this container.
        /// </summary>
        public static void RegisterTypesInContainer(IIocContainer container, ApplicationConfiguration settings)
        {
            Container = container;
            ApplicationObjectsProvider.Container = container;

            // Runs before any settings are loaded. See the note inside CreateLocalizedResources
            // about which culture the resources are read in.
            CreateLocalizedResources();

            // Registers the message hub, the user menu presenter and the exception reporter before
            // the business and view types.
            RegisterMobileTypes(container);

            // Register Windows classes
            container.RegisterAsSingleton<WindowPopupService>();

            // Register Business Layer classes
            container.Register<IOrderManager, OrderManager>();
            // This factory and the next one only work once an ApplicationConfiguration has been
            // registered elsewhere. Each resolve reads CurrentSettings at that moment.
            container.Register<IApplicationSettings>(c => c.Resolve<ApplicationConfiguration>().CurrentSettings);
            container.Register<IApplicationConfiguration>(c => c.Resolve<ApplicationConfiguration>());
            container.Register<IMaterialProvider, MaterialProvider>();

            // The concrete service comes from ApplicationObjectsProvider through an "as" cast. If
            // the provider holds a different implementation, resolving it yields null.
            container.Register(c => ApplicationObjectsProvider.Instance.Get<IWorkpieceMaterialService>() as WorkpieceMaterialService);
            // The interface resolves through the concrete registration above, so both requests
            // give the same provider-held object.
            container.Register<IWorkpieceMaterialService>(c => c.Resolve<WorkpieceMaterialService>());

            // The URL opener and the e-mail sender are both the workflow aggregator itself,
            // resolved again on each request.
            container.Register<IUrlOpener>(c => c.Resolve<IWorkflowAggregator>());
            container.Register<IEmailSender>(c => c.Resolve<IWorkflowAggregator>());
            container.Register<IInputDialog, InputDialogUsingPopupWithTextfield>();

            // Register Client Branding
            RegisterBrandPlugins(container);

            // Created right away, unlike the surrounding factories, so the settings passed to
            // Initialize are captured now. It is registered as a fixed instance.
            ServiceWrapper serviceWrapper = new ServiceWrapper(container, settings);
            container.Register(serviceWrapper);

            container.Register<ClientBranding>(c => ClientBranding.Instance);
            // Follows whichever brand is selected at the time of resolution, not at registration.
            container.Register<ClientBrandingItem>(c => c.Resolve<ClientBranding>().SelectedBrand);
            
            // Register Session
            container.Register<ISession>(c => c.Resolve<IApplicationContext>().GetSession());
            // Each resolve asks the application context for the session again, so ISessionInfo
            // always reflects the current session.
            container.Register<ISessionInfo>(c => c.Resolve<ISession>().Info);

            // Register Client
            container.Register<QueryContext>(c => ApplicationObjectsProvider.Instance.Get<ApplicationConfiguration>().CurrentSettings.CurrentQueryContext);
            // The concrete and interface registrations both read the same provider entry. The
            // concrete one uses an "as" cast, like the workpiece material service.
            container.Register(c => ApplicationObjectsProvider.Instance.Get<IToolSelectionClient>() as ToolSelectionClient);
            container.Register(c => ApplicationObjectsProvider.Instance.Get<IToolSelectionClient>());
            // Exposes the client object held by the tool selection client, so callers can resolve
            // it without going through IToolSelectionClient.
            container.Register(c => c.Resolve<IToolSelectionClient>().MiviNorClient);

            // The interface is resolved through the concrete type, which comes from the context's
            // brand-independent provider.
            container.Register<IToolItemsProvider>(c => c.Resolve<ToolItemsProvider>());
            // This explicit cast throws InvalidCastException if the provider is not a
            // ToolItemsProvider, unlike the "as" casts above, which yield null.
            container.Register(c => (ToolItemsProvider)c.Resolve<IContext>().GetProvider<IToolItemsProvider>(Brand.NotBrand));

            container.Register(c => ApplicationObjectsProvider.Instance.Get<ILocalFilePathHandler>());
            container.Register(c => ApplicationObjectsProvider.Instance.Get<IDispatcherContext>());

            // Register presentation layer stuff            
            container.Register<INavigationBarModelProducer2, NavigationBarModelProducer2>();
            // A singleton, so every view that resolves the task panel shares one view model and
            // its state.
            container.RegisterAsSingleton<TaskPanelViewModel>();

            container.Register<IIncompleteAssemblyView, IncompleteAssemblyView>();
            container.Register<IInviteContactInWorkGroupView, InviteContactInWorkGroupView>();
            container.Register<ISendEntityView, SendEntityWindowView>();
            container.Register<ICreateAccountWindowView, CreateAccountWindowView>();
            container.Register<IChangePasswordWindowView, ChangePasswordWindowView>();
            container.Register<ISignInWindowView, SignInWindowView>();
            container.Register<IResetPasswordWindowView, ResetPasswordWindowView>();

            container.Register<IWorkpieceMaterialOptionsView, WorkpieceMaterialOptionsView>();
            container.Register<ICatalogSearchListWindowView, CatalogSearchListWindowView>();
            container.Register<IDisclaimerWindowView, DisclaimerWindowView>();

            container.Register<IDistributorService, DistributorService>();
            container.Register<IECommerceDialogService, ECommerceDialogService>();

            // don't delete it - widget is talking with QuickSearchPresenter
            container.RegisterAsSingleton<QuickSearchPresenter>();

            container.Register<IMessageBox, DalMessageBoxImplementation>();
            container.Register<INotificationWindowView, NotificationWindowView>();

            // The current user is owned by the workflow aggregator and read from it on every
            // resolve.
            container.Register<IUser>(c => c.Resolve<IWorkflowAggregator>().User);

            // The container registers itself, so types can take IIocContainer as a constructor
            // dependency.
            container.Register<IIocContainer>(container);

            container.Register<INcMachineService>(c => c.Resolve<NcMachineController>().GetNcMachineService()); // since we have some Machine Pipelines in library, 
                                                                                                            // we need to give registration of service test machine
            container.Register<IJobActions>(c => c.Resolve<Activity>().JobActions);

        }

        /// <summary>
        /// The concrete TinyMessengerHub and ITinyMessengerHub both resolve to the single
        /// EventAggregator.Hub. Publishers and subscribers therefore share one hub, whichever type
        /// they ask for.
        /// </summary>
        private static void RegisterMobileTypes(IIocContainer container)
        {
            container.Register(c => (TinyMessengerHub)EventAggregator.Hub);
            container.Register<ITinyMessengerHub>(c => EventAggregator.Hub);
            container.RegisterAsSingleton<UserMenuPresenter>();

            // One reporter instance is shared by the container and ApplicationObjectsProvider.
            // Code that reports through either one ends up in HandleException.
            IExceptionReporter exceptionReporter = new ExceptionReporter(HandleException);
            container.Register<IExceptionReporter>(exceptionReporter);
            ApplicationObjectsProvider.Instance.Set<IExceptionReporter>(exceptionReporter);
        }



        /// <summary>
        /// Handles exceptions globally. Shows the errors to the user as a notification.
        /// </summary>
        /// <param name="ex"></param>
        public static void HandleException(Exception ex)
        {
            Logger.Log.Debug("Handle exception");
            // The "Bootstrapper" tag changes the text sent to WriteTraceHandler to
            // "[HandleException]". A null result means the error is hidden, for example when the
            // session has expired or ended.
            object result = CreateErrorViewModel(ex, "Bootstrapper", false);
            if (result == null)
                return;

            IWorkflowAggregator workflowAggregator;
            // If the aggregator cannot be resolved, for example before the app is fully set up,
            // the error is only logged and no notification is shown.
            try
            {
                workflowAggregator = Container.Resolve<IWorkflowAggregator>();
                
            }
            catch (Exception ex2)
            {
                Logger.Log.Error("HandleException: error resolving IWorkflowAggregator. " + ex2.Message);
                return;
            }
            workflowAggregator.ShowNotification(result);
        }

        /// <summary>
        /// Converts a message object into a notification screen model. An exception message gets
        /// wrapped, a notification message gets a navigation bar added, and an existing screen
        /// model is passed through unchanged. Any other type, or null, gives null.
        /// </summary>
        public static NotificationScreenViewModel CreateNotificationScreenViewModel(object message)
        {
            ExceptionMessageViewModel ex_message = message as ExceptionMessageViewModel;
            var modelMessage = message as NotificationMessageViewModel;
            var notificationVM = message as NotificationScreenViewModel;

            if (ex_message != null)
            {
                notificationVM = new NotificationScreenViewModel(new NotificationMessageViewModel(ex_message.Message));
            }
            else if (modelMessage != null)
            {
                NavigationBarModel navigationBarModel = null;
                // Building the navigation bar needs a current job and tool assembly. Any failure
                // is ignored, and the screen is then shown with a null navigation bar.
                try
                {
                    navigationBarModel = _container.Resolve<NavigationBarModelProducer2>().GenerateNavigation(_container.Resolve<IUser>().CurrentJob.CurrentToolAssembly);
                }
                catch (Exception)
                {

                }

                notificationVM = new NotificationScreenViewModel(modelMessage, navigationBarModel);
            }
            return notificationVM;
        }

        /// <summary>
        /// Walks the chain starting with ex itself, and the first WebException or
        /// NullReferenceException found decides the result. For example, an exception wrapping a
        /// WebException returns true with ErrorRetrievingData. A null ex returns false with empty
        /// text.
        /// </summary>
        public static bool IsKnownError(Exception ex, out string text)
        {
            text = "";
            Exception InnerEx = ex;
            while (InnerEx != null)
            {
                if (InnerEx is WebException)
                {
                    text = Resource.ErrorRetrievingData;
                    return true;
                }
                else if (InnerEx is NullReferenceException)
                {
                    // A null reference is reported as a data retrieval error when the network is
                    // down, and as an unknown error otherwise.
                    if (NetworkDiagnosticsHelper.IsNetworkAvailable())
                    {
                        text = Resource.UnknownError;
                    }
                    else
                    {
                        text = Resource.ErrorRetrievingData;
                    }
                    return true;
                }
                InnerEx = InnerEx.InnerException;
            }
            return false;
        }


        /// <summary>
        /// Translates an exception to a readable messagebox message
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static string TranslateExceptionToReadableMessage(Exception ex)
        {
            // Translate generic websexceptions
            string knownError;
            // For unknown errors, this returns the outer exception's message, not the innermost
            // one.
            if (IsKnownError(ex, out knownError))
                return knownError;
            else
                return ex.Message;
        }


        /// <summary>
        /// Temporarily prevents messageboxes from being shown while waiting for fix (WEB-321).
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static bool ShouldExceptionBeIgnoredAndNotShownToTheUser(Exception ex)
        {
            // Only inner exceptions are tested, because ex itself is never compared. A service
            // fault whose message is exactly "SessionExpired" or "SessionEnded" at any depth makes
            // the error hidden.
            Exception exception = ex;
            while (exception.InnerException != null)
            {
                Exception innerException = exception.InnerException;
                var castedException = innerException as FaultException<IMiviNorFault>;
                if (castedException != null)
                {
                    if (castedException.Message == "SessionExpired" || castedException.Message == "SessionEnded")
                    {
                        return true;
                    }
                }
                exception = innerException;
            }
            return false;
        }


        /// <summary>
        /// Creates an errormessage viewmodel. Returns null if action should be aborted.
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="additionalTraceInfo"></param>
        /// <returns>Returns null if the error shouldn't be shown to the user.</returns>
        public static object CreateErrorViewModel(Exception ex, string additionalTraceInfo = "", bool forceNoRetry = false)
        {
            // The checks run in a fixed order: the e-commerce fault check, then the session-ended
            // check, then the walk down the inner chain. An e-commerce fault is therefore shown
            // even if the session also ended.
            object result = null;
            Exception innerEx = ex;

            bool createTrace = true;

            try
            {
                // If parsing throws, the exception is swallowed and the error is handled like any
                // other.
                var parser = new MiviNor.Common.Exceptions.ClientWebServiceExceptionParser(ex);

                if (parser.HasExceptionInformationOfType(typeof(MiviNorECommerceException)))
                {
                    result = new ExceptionMessageViewModel { Message = UserAccountController.ComposeECommerceErrorMessage(parser) };
                    return result;
                }
            }
            catch (Exception)
            {
                // if something got wrong, we will just transform given exception to user's message and continue as common exception
            }

            if (ShouldExceptionBeIgnoredAndNotShownToTheUser(ex))
                return null;

            // Only inner exceptions are examined. The outer exception's own type never selects a
            // case here. When the loop ends, innerEx is the innermost exception.
            while (innerEx.InnerException != null)
            {
                Exception nextEx = innerEx.InnerException;

                // A WebException returns at once, without logging. Any earlier version-mismatch
                // message is replaced. A retry action is attached unless forceNoRetry is set.
                if (nextEx is WebException)
                {
                    var webViewModel = new NotificationScreenViewModel(new NotificationMessageViewModel(Resource.ErrorRetrievingData) { Image = StaticImageResource.Error });
                    if (!forceNoRetry)
                    {
                        webViewModel.TryAgainCaption = "Retry";
                        webViewModel.TryAgain = () =>
                        {
                            // Go back to the previous state, then refresh the current view.
                            NavigationBarModel.TransitionManager.GoBack();
                            NavigationBarModel.RefreshCurrentView();
                        };
                    }
                    result = webViewModel;
                    return result;
                }
                if (nextEx is IncompatibleRemoteServiceException)
                {
                    ISession session = ApplicationObjectsProvider.Instance.Get<ISession>();
                    // Falls back to null when there is no session or the server sent no
                    // compatibility version. string.Format then prints that placeholder as empty.
                    string remoteVersionInformation = session == null || session.Info.VersionInformation.ClientServerCompatibilityVersion == null ? null : session.Info.VersionInformation.ClientServerCompatibilityVersion;
                    string localRequriedVersion = new ConstantsAccessor().ClientServerCompatibilityVersion;
                    result = new ExceptionMessageViewModel { Message=(string.Format(Resource.ServerConnectionError, remoteVersionInformation, localRequriedVersion)) };
                    // The loop continues after a version mismatch, so a deeper WebException still
                    // overrides this message. A later mismatch replaces it.
                    createTrace = false;
                }
                if (nextEx is AuthenticationException)
                {
                    createTrace = false;
                }

                innerEx = nextEx;
            }

            if (createTrace)
            {
                Logger.Log.Error("Exception. Info: {0}, Trace:{1}", additionalTraceInfo, ex);
            }

            // For an unclassified error, the innermost exception's message is shown. The error is
            // also passed to WriteTraceHandler, if one is set, wrapped in an
            // InvalidOperationException that says which entry point produced it.
            if (result == null)
            {
                result = new ExceptionMessageViewModel { Message=(innerEx.Message) };

                if (WriteTraceHandler != null) WriteTraceHandler(new InvalidOperationException(@"Unparsed Exception made it to View Model! " + (additionalTraceInfo == "Bootstrapper" ? "[HandleException]" : "[CreateErrorViewModel]"), innerEx));
            }

            return result;
        }

        /// <summary>
        /// Formats or creates an errormessage based on a known exception to be used in statetransition sub-screens.
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="additionalTraceInfo"></param>
        /// <returns></returns>
        public static string GetErrorTextAndLog(Exception ex, string additionalTraceInfo = "")
        {
            // Returns this default text unless a known inner exception replaces it. It returns
            // null, without logging, when a service fault says the session expired or ended.
            string result = "An error has happened. Details have been sent to developers";
            Exception innerEx = ex;

            bool createTrace = true;

            while (innerEx.InnerException != null)
            {
                innerEx = innerEx.InnerException;
                // Stops the walk at the first WebException, so deeper exceptions are not checked.
                // Logging still follows unless an earlier exception turned it off.
                if (innerEx is WebException)
                {
                    result = Resource.CannotConnectToServer;
                    break;
                }
                if (innerEx is IncompatibleRemoteServiceException)
                {
                    // Version mismatches and authentication failures turn off logging. The walk
                    // keeps going, so a deeper WebException can still change the text.
                    result = String.Format(Resource.ServerConnectionError, 1, 2);
                    createTrace = false;
                }
                if (innerEx is AuthenticationException)
                    createTrace = false;
                var castedException = innerEx as FaultException<IMiviNorFault>;
                if (castedException != null)
                {
                    if (castedException.Message == "SessionExpired" || castedException.Message == "SessionEnded")
                    {
                        return null;
                    }
                }
            }
            if (createTrace)
            {
                Logger.Log.Error("Exception. Info: {0}, Trace:{1}", additionalTraceInfo, ex);
            }
            return result;
        }

        /// <summary>
        /// Create text resources which are dependent on language.
        /// </summary>
        private static void CreateLocalizedResources()
        {
            // NB! This method will be executed on App loading before Settings will be loaded!
            // So, The first call to the Resource.[SomeResourceName] will set the invariant culture!
            // Following calls to the Resource.[SomeResourceName] will get the Invariant 'speaking' resources
            LocalizedResources.Add(LocalizedResources.Tags.MyAccount, Resource.MyAccount);
            // Each tag is mapped to the resource string as it reads at this moment, so the texts
            // are fixed in whatever culture Resource resolves to at startup.
            LocalizedResources.Add(LocalizedResources.Tags.SearchTools, Resource.SearchTools);
            LocalizedResources.Add(LocalizedResources.Tags.ToolAdvisor, Resource.ToolAdvisor);
            LocalizedResources.Add(LocalizedResources.Tags.MachiningStrategy, Resource.MachiningStrategy);
            LocalizedResources.Add(LocalizedResources.Tags.EndMillTool, Resource.EndMillTool);
            LocalizedResources.Add(LocalizedResources.Tags.DrillTool, Resource.DrillTool);
            LocalizedResources.Add(LocalizedResources.Tags.IndexableMillTool, Resource.IndexableMillTool);
            LocalizedResources.Add(LocalizedResources.Tags.ModularDrillTool, Resource.ModularDrillTool);
            LocalizedResources.Add(LocalizedResources.Tags.TurningTool, Resource.TurningTool);
            LocalizedResources.Add(LocalizedResources.Tags.IndexableDrillTool, Resource.IndexableDrillTool);
            LocalizedResources.Add(LocalizedResources.Tags.Search, Resource.QuickSearch);
            LocalizedResources.Add(LocalizedResources.Tags.FeedsAndSpeeds, Resource.FeedsAndSpeeds);
            LocalizedResources.Add(LocalizedResources.Tags.Features, Resource.Features);
            LocalizedResources.Add(LocalizedResources.Tags.Tools, Resource.Tools);
            LocalizedResources.Add(LocalizedResources.Tags.Machines, Resource.MyMachines);
            LocalizedResources.Add(LocalizedResources.Tags.FnValueOptimized, Resource.FnValueOptimized);
            LocalizedResources.Add(LocalizedResources.Tags.TurningAvoidCombinations, Resource.TurningAvoidCombinations);
            LocalizedResources.Add(LocalizedResources.Tags.FeedRecommendationTurningInsertOnly, Resource.FeedRecommendationTurningInsertOnly);
            LocalizedResources.Add(LocalizedResources.Tags.ReplacementBreadcrumb, Resource.ReplacementBreadcrumb);
        }

        /// <summary>
        /// Prevents MonoTouch from executing JIT at application runtime due to memory and performance issues (limitations)
        /// </summary>
        public static void PreventJIT()
        {
            // The objects are thrown away right after creation. Only constructing these generic
            // instantiations matters.
            new ConcurrentDictionary<long, IToolAssembly>();
            new List<KeyValuePair<string, int>>();
            new KeyValuePair<long, ItemBase>(1L, null);
            new ConcurrentDictionary<long, IToolsSourceInfo>();
        }

        public static void SetFilePathHandler(LocalFilePathHandler localFilePathHandler)
        {
            // Registered before the directories are created, so the handler is available even if
            // directory creation throws.
            ApplicationObjectsProvider.Instance.Set<ILocalFilePathHandler>(localFilePathHandler);

            // Directory.CreateDirectory also creates any missing parent folders. The Exists checks
            // only skip the call when the folder is already there.
            if (!Directory.Exists(localFilePathHandler.UserBaseDirectory))
            {
                Directory.CreateDirectory(localFilePathHandler.UserBaseDirectory);
            }
            if (!Directory.Exists(localFilePathHandler.MachineBaseDirectory))
            {
                Directory.CreateDirectory(localFilePathHandler.MachineBaseDirectory);
            }
            if (!Directory.Exists(localFilePathHandler.CurrentDirectory))
            {
                Directory.CreateDirectory(localFilePathHandler.CurrentDirectory);
            }
        }
    }
}
