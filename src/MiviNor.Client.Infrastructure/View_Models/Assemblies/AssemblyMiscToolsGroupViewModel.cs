/*
 * A fixed group node, titled with the additional-items resource, that holds the miscellaneous
 * items of one tool assembly under a constant briefcase icon and no brand image. It starts
 * expanded and reports itself visible only while it has at least one child.
 */
using System;
using System.Linq;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies
{
    public class AssemblyMiscToolsGroupViewModel : AssemblyNodeViewModel
    {
        private readonly IToolAssembly _toolAssembly;

        public override Uri ItemImage => new Uri("pack://application:8/MiviNorClientImageResources;component/briefcaseopen.png");

        public bool IsVisible => Items != null && Items.Any();

        public override ImageSource BrandImageUrl => null;

        public IToolAssembly ToolAssembly => _toolAssembly;

        public AssemblyMiscToolsGroupViewModel(IToolAssembly assembly, ItemOriginType targetType)
            : base(targetType)
        {
            _toolAssembly = assembly;

            Name = Resource.AdditionalItems;
            Text = Name;

            IsExpanded = true;
        }
    }
}
