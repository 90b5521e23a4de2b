/*
 * Builds a two-level tree of material nodes from a flat list of material descriptions. A
 * description becomes a top-level group when its MajorMaterialGroup equals its MaterialGroup.
 * Every other description is nested under the group whose MaterialGroup matches its major group.
 * Each node's IsSelected changes are watched, so selecting one records it as ActiveMaterial and
 * raises MaterialSelected.
 */
namespace MiviNor.Client.Infrastructure.ViewModels.Workpieces
{
    using System.ComponentModel;
    using System.Linq;
    using Common.ClientLocalizableResources;
    using DataContractsInterface;
    using Managers;

    public class MaterialDescriptionTabViewModel : WorkpieceMaterialOptionsTabViewModel
    {
        /// <summary>
        /// Starts with an empty handler so it can be raised without any subscriber.
        /// </summary>
        public event MaterialDescriptionEventHandler MaterialSelected = delegate { };

        /// <summary>
        /// Rebuilds the tree in place; the Materials instance stays the same, so the explicit
        /// Materials notice tells bindings to refresh.
        /// </summary>
        public void UpdateMaterialList(System.Collections.Generic.IEnumerable<IMaterialDescription> materialDescriptions)
        {
            UpdateMaterialList_(materialDescriptions);
            RaisePropertyChanged("Materials");
        }

        private BindingList<WorkpieceMaterialNodeViewModel> _materials = new BindingList<WorkpieceMaterialNodeViewModel>();
        
        public MaterialDescriptionTabViewModel()
        {
            Header = Resource.MaterialGroupTab;
        }

        public BindingList<WorkpieceMaterialNodeViewModel> Materials
        {
            get { return _materials; }
            set { _materials = value; }
        }

        public WorkpieceMaterialNodeViewModel ActiveMaterial { get; set; }

        public void UpdateMaterialList_(System.Collections.Generic.IEnumerable<IMaterialDescription> materialDescriptions)
        {
            // Handlers are detached from the old nodes, children included, before clearing.
            // Otherwise a stale node could still change ActiveMaterial or raise MaterialSelected.
            if (Materials.Any())
            {
                DisableMaterialTracking();
                Materials.Clear();
            }
            
            // Add material groups
            foreach (var materialDescription in materialDescriptions.Where(p => p.MajorMaterialGroup.Equals(p.MaterialGroup)).ToList())
            {
                var materialNode = new WorkpieceMaterialNodeViewModel(materialDescription);
                materialNode.PropertyChanged += materialNode_PropertyChanged;
                Materials.Add(materialNode);
            }

            // Organize and nest the material groups and sub groups
            foreach (var materialDescription in materialDescriptions.Where(p => !p.MajorMaterialGroup.Equals(p.MaterialGroup)))
            {

                // A child whose major group has no top-level node is dropped. Two top-level nodes
                // with the same MaterialGroup make SingleOrDefault throw.
                var materialTableGroup = _materials.SingleOrDefault(p => p.Material.MaterialGroup == materialDescription.MajorMaterialGroup);
                        
                if (materialTableGroup != null)
                {
                    var materialNode = new WorkpieceMaterialNodeViewModel(materialDescription);
                    materialNode.PropertyChanged += materialNode_PropertyChanged;
                    materialTableGroup.Nodes.Add(materialNode);
                }
            }
        }

        private void materialNode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to selected counts; deselecting leaves ActiveMaterial on the last
            // selected node.
            if (e.PropertyName == "IsSelected")
            {
                var node = sender as WorkpieceMaterialNodeViewModel;
                if (node != null && node.IsSelected)
                {
                    ActiveMaterial = node;
                    NotifyMaterialSelectionChange(node);
                }
            }
        }

        private void DisableMaterialTracking()
        {
            var matNodes = _materials.Flatten(p => true, q => q.Nodes).ToList();

            foreach (var node in matNodes)
            {
                node.PropertyChanged -= materialNode_PropertyChanged;
            }
        }

        private void NotifyMaterialSelectionChange(WorkpieceMaterialNodeViewModel description)
        {
            if (MaterialSelected != null) MaterialSelected(description);
        }
    }
}
