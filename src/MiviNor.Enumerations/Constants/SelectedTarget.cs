/*
 * Names the targets a selection can go to; MyTools is 0 and so the default, and OtherJobs (4)
 * differs from OtherJob (8).
 */
namespace MiviNor.Enumerations.Constants
{
    public enum SelectedTarget
    {
        MyTools         = 0,
        MyWorkholdings  = 1,
        NewJob          = 2,
        ExistingJob     = 3,
        OtherJobs       = 4,
        CurrentJob = 5,
        MyToolsLibrary = 6,
        MyWorkholdingsLibrary = 7,
        OtherJob = 8,
        TargetJob = 9,
    }
}
