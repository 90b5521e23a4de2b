/*
 * Adds a product item, given by item and parent id, to the user's job as a tool item, taking its
 * name and image from the tool product service for the current brand. When an item inside an
 * assembly is being edited, that item is deleted and the new one goes into the same assembly;
 * otherwise a new job (when there is none or it is temporary) and a new tool assembly are created,
 * made current and given the item. AddToJob runs the same work on a task, and AddToJobModel
 * carries the ids, side and port of the item.
 */
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.CommonMobile.DalExtensions;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System.Linq;
using System.Threading.Tasks;

namespace MiviNor.CommonMobile.Tasks
{
    public class CreateToolAssemblyTask
    {
        /// <summary>
        /// Supplies the item being edited, if any, and the current brand used for lookups.
        /// </summary>
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly IUser _user;
        private readonly IMiviNorClient _miviNorClient;

        public CreateToolAssemblyTask(
            IWorkflowAggregator workflowAggregator,
            IUser user,
            IMiviNorClient miviNorClient)
        {
            _workflowAggregator = workflowAggregator;
            _user = user;
            _miviNorClient = miviNorClient;
        }

        public Task<IToolAssembly> AddToJob(AddToJobModel item)
        {
            // Task.Factory.StartNew runs the synchronous method on a task; exceptions surface
            // through the returned task.
            return Task.Factory.StartNew(() => AddToJobSynchronously(item));
        }

        public IToolAssembly AddToJobSynchronously(AddToJobModel item)
        {
            Logger.Log.Info("Creating new Tool Assembly");

            // Edit mode: the edited tool item is deleted and the new item added to the same
            // assembly, so no job or assembly is created.
            if (_workflowAggregator.EditedItemInAssemblyModel != null)
            {
                _workflowAggregator.EditedItemInAssemblyModel.ToolAssembly
                    .DeleteToolItem(_workflowAggregator.EditedItemInAssemblyModel.ToolItem.Info, true);
                var toolAssembly = _workflowAggregator.EditedItemInAssemblyModel.ToolAssembly;
                return this.AddToolItemToExistingToolAssembly(item, toolAssembly);
            }

            //if we create the ToolAssembly from scratch (free Cutting Operation) - we have to purge the current temp Job/ToolAssembly and create new instead.
            IToolAssembly oldTempToolAssembly = null;
            var currentJobIsTemp = false;
            // A temporary job is replaced, not reused: its current assembly is kept only to carry
            // navigation over, and clearing CurrentJob sends control into the branch below that
            // creates a new job.
            if (_user.CurrentJob is TempJob)
            {
                oldTempToolAssembly = _user.CurrentJob.CurrentToolAssembly;
                _user.CurrentJob = null;
                currentJobIsTemp = true;
            }

            IJob job;
            if (_user.CurrentJob == null)
            {
                Logger.Log.Info("Creating temp. job");

                var newJobInfo = new JobInfo();
                job = _user.AddJob(newJobInfo, true);

                //After adding the job we are reloading its info from the server, it's important to keep the reloaded info object in actual list.
                // if we purge job before that we will revert it back since it will try to change reloaded info object that does not exist in actual list, so it will be skipped,
                // because it was deleted but not commited.
                _user.PurgeJob(job.Info);

                Logger.Log.Info("Job created, Id:{0}", job.Info.Id);
                _user.CurrentJob = job;
            }
            else
            {
                job = _user.CurrentJob;
                Logger.Log.Info("Current Job used:{0}", job.Info.Id);
            }

            Logger.Log.Info("Adding tool assembly to job {0}", job.Info.Id);
            var newToolAssemblyInfo = new ToolAssemblyInfoExtended();
            // The assembly is added, purged and only then made current, the same order used for
            // the job above.
            var newToolAssembly = job.AddToolAssembly(newToolAssemblyInfo, true);
            job.PurgeToolAssembly(newToolAssembly.Info);
            job.CurrentToolAssembly = newToolAssembly;
            Logger.Log.Info("Tool assembly ({0}) added to job ({1})", newToolAssembly.Info.Id, job.Info.Id);

            // Both checks matter: a temporary job may have had no current assembly, leaving
            // oldTempToolAssembly null and nothing to carry over, while a non-temporary job leaves
            // both unset.
            if (oldTempToolAssembly != null && currentJobIsTemp)
            {
                //if the user navigated back to the initial tool assembly selection page, he should be navigated back to the last page of the old assembly
                newToolAssembly.CurrentNavigationHistory.ReplaceCurrentPage(oldTempToolAssembly.CurrentToolsSourceInfo);
            }

            // The return value is not used because it is the same newToolAssembly passed in.
            this.AddToolItemToExistingToolAssembly(item, newToolAssembly);

            return newToolAssembly;
        }

        public IToolAssembly AddToolItemToExistingToolAssembly(AddToJobModel item, IToolAssembly toolAssembly)
        {
            Logger.Log.Info("AddToolItemToExistingToolAssembly: ToolAssemblyId-{0}, {1}", toolAssembly.Info.Id, item);

            // The node is found by the parent id plus the current brand, so name and image come
            // from the parent node, not from ItemId.
            var nodes = _miviNorClient.ToolProductServiceClient.FindTreeNode(new BrandedItem(item.ParentId, _workflowAggregator.CurrentBrand));
            // The image id is requested for the current brand with the three base64 node image
            // types passed in this order.
            var imageId = nodes
                .With(x => x.ImageTypeToId)
                .With(x => x.GetImage(_workflowAggregator.CurrentBrand,
                    NodeImageType.ThumbNailBase64,
                    NodeImageType.BaseImageBase64,
                    NodeImageType.RawImageBase64));

            // Only ids, side, image and name come from the input; the remaining positional
            // arguments are fixed values.
            var toolItemInfo = new ToolItemInfo(
                item.ItemId,
                item.ParentId,
                item.AssemblyToolItemSide,
                imageId,
                nodes.With(x => x.NodeName),
                0,
                false,
                false,
                0);

            toolAssembly.AddToolItem(toolItemInfo, true, true);

            return toolAssembly;
        }

        #region Nested types

        /// <summary>
        /// Input for one add: ItemId is stored on the tool item, ParentId selects the tree node for
        /// its name and image, and AssemblyToolItemSide is passed through to ToolItemInfo.
        /// </summary>
        public class AddToJobModel
        {
            public int FromToolItemPort { get; private set; }

            public AddToJobModel(long itemId, long parentId,
                AssemblyToolItemSide assemblyToolItemSide, int? fromToolItemPort)
            {
                this.ItemId = itemId;
                this.ParentId = parentId;
                this.AssemblyToolItemSide = assemblyToolItemSide;

                // A missing port is stored as 0, e.g. null gives 0 and 2 gives 2;
                // AddToolItemToExistingToolAssembly does not pass this value to ToolItemInfo.
                this.FromToolItemPort = fromToolItemPort ?? 0;
            }

            public long ItemId { get; set; }

            public long ParentId { get; set; }

            public AssemblyToolItemSide AssemblyToolItemSide { get; set; }

            /// <summary>
            /// Used by the log line in AddToolItemToExistingToolAssembly; FromToolItemPort is left
            /// out.
            /// </summary>
            public override string ToString()
            {
                return $"[AddToJobModel: ItemId={this.ItemId}, ParentId={this.ParentId}, AssemblyToolItemSide={this.AssemblyToolItemSide}]";
            }
        }

        #endregion
    }
}
