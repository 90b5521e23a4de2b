/*
 * Names report download formats; Pdf is another name for pdf (1), while Excel (2) is distinct from
 * xlsx (0).
 */
namespace MiviNor.Enumerations.Constants
{
    public enum ReportDownloadFileFormat
    {
        xlsx,
        pdf,
        Pdf = pdf,
        Excel = 2,
    }
}
