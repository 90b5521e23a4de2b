/*
 * Names upload modes, with Undefined as value 0 and PrivateNonMobileImage as 7.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum UploadMode
    {
        Undefined  = 0,
        Entity     = 1,
        BulkInsert = 2,
        BasedOnSize = 3,
        Test        = 4,
        SynchronousFirstToComplete = 5,
        CheckInByNameAndHash = 6,
        PrivateNonMobileImage = 7,
    }
}
