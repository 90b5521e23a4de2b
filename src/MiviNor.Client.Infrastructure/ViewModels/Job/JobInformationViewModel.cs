using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.AppSettings;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers.Export;
using MiviNor.Client.Infrastructure.Material;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Job;
using MiviNor.Client.Services.Types;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels.Job
{
    /// <summary>
    /// The information pane of a job: its machine (chosen as in the machine tab), its workpiece
    /// material, and the send, report and export actions. The material choice is kept in JobInfo
    /// until the job is saved.
    /// </summary>
    public class JobInformationViewModel : JobMachineViewModel
    {
        public readonly IJob __job;

        /// <summary>
        /// The view model itself is the context of the dialogs and controllers it opens, so their
        /// background work is reported through its ExecuteAsyncTask.
        /// </summary>
        public readonly ActivityViewModel __viewModelContext;

        private ISelectableObject<IMaterialInfo> _selectedMaterialInfo;
        private List<MenuItemViewModel> _menuItems;

        public JobInformationViewModel(IContext context, IJob job, JobInfoEdit jobInfo,
            IWorkpieceMaterialService materialService, INcMachineService ncMachineService)
            : base(context, job, ncMachineService)
        {
            __job = job;
            __viewModelContext = this;
            JobInfo = jobInfo;

            Materials = new List<ISelectableObject<IMaterialInfo>>
            {
                WorkpieceMaterialHelper.CreateNoPreferenceMaterialDisplayInfo(Constants.NoPreference)
            };
            Materials.AddRange(WorkpieceMaterialHelper.CreateMaterialInfos(materialService?.Materials));
            var jobMaterial = WorkpieceMaterialHelper.GetMaterialInfoFromJob(jobInfo, Constants.NoPreference);
            _selectedMaterialInfo = jobMaterial == null ? Materials[0] : Materials.FirstOrDefault(m =>
                m.ObjectData.GroupName == jobMaterial.GroupName && m.ObjectData.Description == jobMaterial.Description);
            if (_selectedMaterialInfo == null)
            {
                // A material picked through the advanced search is not in the list; it is added so
                // it can be shown as the selection.
                _selectedMaterialInfo = new SelectableObject<IMaterialInfo>(jobMaterial);
                Materials.Add(_selectedMaterialInfo);
            }

            AddNewMachineCommand = new SimpleCommand(o => __job.StartAddNewMachine());
            SendCopyToCommand = new SimpleCommand(o => Get<IActivity>().JobActions.SendJob(__job));
            DownloadReportCommand = new SimpleCommand(o => MenuItems = new List<MenuItemViewModel>
            {
                CreateReportMenuItem(Resource.DownloadReportAsPdf, StaticImageResource.Pdf, ReportDownloadFileFormat.pdf),
                CreateReportMenuItem(Resource.DownloadReportAsExcel, StaticImageResource.Excel, ReportDownloadFileFormat.xlsx)
            });
            ExportJobCommand = new SimpleCommand(o => ShowDialog(new ExportJobController(__viewModelContext).ContainerViewModel, false));

            // The machines are loaded as soon as the view model is built, because callers read
            // the job's machine without entering the view model first.
            base.Enter(null);
        }

        public JobInfoEdit JobInfo { get; }

        public List<ISelectableObject<IMaterialInfo>> Materials { get; }

        /// <summary>
        /// Setting a material writes it to JobInfo; the no-preference entry clears the material.
        /// </summary>
        public ISelectableObject<IMaterialInfo> SelectedMaterialInfo
        {
            get { return _selectedMaterialInfo; }
            set
            {
                _selectedMaterialInfo = value;
                JobInfo.Material = WorkpieceMaterialHelper.CreateMaterialFromDisplayObject(value?.ObjectData, Constants.NoPreference);
                RaisePropertyChanged(nameof(SelectedMaterialInfo));
            }
        }

        /// <summary>
        /// The material list always offers the search for a material outside the list.
        /// </summary>
        public bool ShowAdvancedMaterial => true;

        public bool? IsShared => __job.Info.IsShared;

        public bool? IsOwnedByCurrentUser => __job.Info.IsOwnedByCurrentUser;

        public bool IsWorkGroupFeatureAvailable => GetUser()?.WorkgroupId != null;

        /// <summary>
        /// The message thread is shown only for a job that was sent with messages.
        /// </summary>
        public bool IsJobThreadVisible => __job.Info.SendJobMessages.AnyOpt();

        public ICommand AddNewMachineCommand { get; }

        public ICommand SendCopyToCommand { get; }

        /// <summary>
        /// Fills MenuItems with one entry per report format.
        /// </summary>
        public ICommand DownloadReportCommand { get; }

        public ICommand ExportJobCommand { get; }

        public List<MenuItemViewModel> MenuItems
        {
            get { return _menuItems; }
            private set { SetProperty(ref _menuItems, value, nameof(MenuItems)); }
        }

        /// <summary>
        /// The machines are already loading since construction.
        /// </summary>
        public override void Enter(object obj)
        {
        }

        private MenuItemViewModel CreateReportMenuItem(string name, System.Windows.Media.ImageSource image, ReportDownloadFileFormat format)
        {
            return new MenuItemViewModel
            {
                Name = name,
                Image = image,
                IsEnabled = true,
                Visible = true,
                SelectedCommand = new SimpleCommand(o => DownloadReport(format))
            };
        }

        /// <summary>
        /// Asks where to save the report and queues its download; a cancelled file dialog
        /// downloads nothing.
        /// </summary>
        private void DownloadReport(ReportDownloadFileFormat format)
        {
            var folder = AppLocalSettingsHandler.Default.GetDownloadModelFilePath();
            var extension = format.ToString();
            var activity = Get<IActivity>();
            var title = string.IsNullOrEmpty(__job.Info.Title) ? Resource.Unknown : __job.Info.Title;
            var defaultName = CommonUtil.IncrementalFileName(folder, title, extension,
                activity.TaskManagerActions.GetMatchedInProgressTaskPath(folder, title, new List<string> { extension }));
            var filePath = GetExportedService<IFileSaveAsDialogService>().GetFilePath(defaultName, new List<string> { extension }, folder);
            if (string.IsNullOrWhiteSpace(filePath))
            {
                return;
            }

            AppLocalSettingsHandler.Default.SetDownloadModelFilePath(Path.GetDirectoryName(filePath));
            var downloadInfo = new DownloadFileInfo { ObjectId = __job.Info.Id, ObjectName = title, FilePath = filePath };
            var task = new ReportDownloadService().Download(GetApplicationSettings(),
                GetApplicationConfiguration().AppIdentity.PrivateLabel,
                new JobReportRequest { FileFormat = format, ToolItemTable = true, PerformanceTable = true },
                downloadInfo, filePath, null, null);
            activity.TaskManagerActions.AddTask(task);
        }
    }
}
