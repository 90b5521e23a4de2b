/*
 * Page model for a feature sequence list that holds only a navigation bar model, with a public
 * setter.
 */
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    public class FeatureSequenceListViewModel : NotifyPropertyChangedBase, IModel
    {
        public NavigationBarModel NavigationBarModel { get; set; }



    }
}
