/*
 * Read-only record of the selected assembly id and the view flag for tools navigation; the
 * defaults are id 0 with tool view on.
 */
using MiviNor.Interface;
namespace MiviNor.Data
{
    public class MyTools : IMyTools
    {        
        public long SelectedId
        {
            get; 
        }
        public bool IsToolsView { get; }

        public MyTools(long selectedId =0, bool isToolsView = true)
        {
            this.SelectedId = selectedId;
            this.IsToolsView = isToolsView;
        }
    }    
}
