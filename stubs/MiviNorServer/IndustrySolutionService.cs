// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// IndustrySolution.svc — a brand's tree of industries from the industrySolutions of catalogue.xml, the template jobs of
// its leaves (jobs of the stand-in, each with a material, features and their tool assemblies) and a template copied
// into the signed-in user's jobs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MiviNor.DataContracts;
using MiviNor.DataContracts.IndustrySolution;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.IndustrySolution;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using Args = MiviNor.Common.Core.ArgumentNames;

namespace MiviNorServer
{
    public static class IndustrySolutionService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            // The templates of each node: jobs of no user, made from the file once, when first asked for.
            var templates = new Lazy<ILookup<long, SavedJob>>(() => catalogue.Root.Elements("industrySolutions").Descendants("template")
                .ToLookup(t => (long)t.Parent.Attribute("id"), t => Template(state, catalogue, t)));
            router.Add("IndustrySolution", "GetIndustrySolutionTree", call =>
            {
                state.RequireSession(call);
                var rootName = call.Arg(Args.RootName);
                var root = catalogue.Root.Elements("industrySolutions").FirstOrDefault(e => (string)e.Attribute("brand") == rootName)
                    ?? throw ServiceFault.Argument(Args.RootName, "There is no industry solution tree named '" + rootName + "'.");
                var nodes = new[] { root }.Concat(root.Descendants("node")).ToList();
                return new IndustrySolutionTree
                {
                    RootNodeId = (long)root.Attribute("id"),
                    LastModifiedUtc = catalogue.LoadedUtc,
                    ParentToChild = nodes.Skip(1).Select(n => (IObjectIdPair)new ObjectIdPair { FirstId = (long)n.Parent.Attribute("id"), SecondId = (long)n.Attribute("id") }).ToList(),
                    // A node without nodes below it is a leaf; its count is of the nodes of its branch, itself included.
                    Nodes = nodes.Select(n => (IIndustrySolutionTreeNode)new IndustrySolutionTreeNode
                    {
                        ObjectId = (long)n.Attribute("id"), NodeName = (string)n.Attribute("name"), NodeNameEnglish = (string)n.Attribute("name"),
                        IsTerminalNode = !n.Elements("node").Any(), IsActive = true, NodeCount = n.DescendantsAndSelf("node").Count()
                    }).ToList()
                };
            });
            router.Add("IndustrySolution", "ListTemplateJobs", call =>
            {
                state.RequireSession(call);
                lock (state)
                    return templates.Value[call.Long(Args.NodeId)].Select(t => ServerState.Copy(t.Info)).ToList();
            });
            router.Add("IndustrySolution", "CopyTemplateJobToCurrentUser", call => JobService.Locked(state, call, user =>
            {
                var id = call.Long(Args.JobId);
                var template = templates.Value.SelectMany(t => t).FirstOrDefault(t => t.Info.Id == id)
                    ?? throw ServiceFault.Argument(Args.JobId, "There is no template job " + id + ".");
                return JobService.Copy(state, template, user, user).Info.Id;
            }));
        }

        /// <summary>A template of the file as a job of the stand-in: its material, and each feature linked to its assembly of catalogue items (machine side first).</summary>
        private static SavedJob Template(ServerState state, Catalogue catalogue, XElement element)
        {
            var material = FeedsAndSpeedsService.Material(catalogue, catalogue.Materials.Single(m => m.Id == (long)element.Attribute("material")), Brand.Undefined);
            var job = new SavedJob
            {
                Info = new JobInfo
                {
                    Id = state.NextId(), Title = (string)element.Attribute("name"), Description = (string)element.Attribute("description"),
                    MaterialGroup = material.MaterialGroup, MaterialDescription = material.Description, IsActive = true, IsOwnedByCurrentUser = true,
                    CompatibilityVersion = Constants.ClientServerCompatibilityVersion, SendJobMessages = new List<ISendJobMessage>(),
                    DateCreated = catalogue.LoadedUtc, DateModified = catalogue.LoadedUtc
                }
            };
            foreach (var (feature, sequence) in element.Elements("feature").Select((f, i) => (f, i + 1)))
            {
                var info = new JobFeatureInfo
                {
                    JobFeatureId = state.NextId(), FeatureId = (int)feature.Attribute("id"), FeatureName = (string)feature.Attribute("name"),
                    FeatureSequenceId = (int)feature.Attribute("sequence"), FeatureParameters = (string)feature.Attribute("parameters"), FeatureValues = (string)feature.Attribute("values"),
                    Sequence = sequence, UnitSystem = Units.Metric, IsActive = true, DateCreated = catalogue.LoadedUtc, DateModified = catalogue.LoadedUtc
                };
                job.Features.Add(info);
                var assembly = feature.Element("assembly");
                var items = ((string)assembly.Attribute("items")).Split(',').Select(id => ToolAssemblyService.NewItem(state, catalogue.Items.Single(i => i.Id == long.Parse(id)))).ToList();
                for (int i = 1; i < items.Count; i++)
                    (items[i].MsToolItemId, items[i].ToolItemConnectionMode) = (items[i - 1].Id, ToolItemConnectionMode.Connected);
                var saved = new SavedToolAssembly
                {
                    JobId = job.Info.Id, Items = items,
                    Info = new ToolAssemblyInfo { Id = state.NextId(), Title = (string)assembly.Attribute("name"), DateCreated = catalogue.LoadedUtc, DateModified = catalogue.LoadedUtc,
                        Brands = items.Select(i => i.Brand).Distinct().ToList(), DefaultToolItemConnectionMode = ToolItemConnectionMode.ConnectOrFreeFormWhenNecessary,
                        TargetLibraryType = MiviNor.Enumerations.User.ToolLibraryType.ToolLibrary }
                };
                state.ToolAssemblies.Add(saved);
                job.FeatureOfAssembly[saved.Info.Id] = info.JobFeatureId;
            }
            state.Jobs.Add(job);
            return job;
        }
    }
}
