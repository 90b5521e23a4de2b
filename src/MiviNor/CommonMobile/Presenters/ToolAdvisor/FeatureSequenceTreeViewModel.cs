/*
 * Tree view calculated model with a title for the sequence group list page.
 */
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.Interface;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
	public class FeatureSequenceTreeViewModel : TreeViewCalculatedModel
	{

        public string Title { get; set; }

    }


}
