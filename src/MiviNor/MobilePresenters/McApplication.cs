/*
 * MvvmCross application subclass with an empty constructor and no overrides.
 */
using MvvmCross.ViewModels;

namespace MiviNor.MobilePresenters
{
    public class McApplication : MvxApplication
    {
        public McApplication()
        {
        }
    }
}
