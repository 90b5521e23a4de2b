/*
 * Holds the selected assembly id for workholdings navigation; it is fixed at construction and
 * defaults to 0.
 */
using MiviNor.Interface;

namespace MiviNor.Data
{
    public class MyWorkholdings : IMyWorkholdings
    {
        public long SelectedId
        {
            get;
            private set;
        }

        public MyWorkholdings(long selectedId =0)
        {
            this.SelectedId = selectedId;
        }
    }
}
