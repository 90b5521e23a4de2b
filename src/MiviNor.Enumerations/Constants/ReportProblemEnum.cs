/*
 * Names the kinds of problem report; NotSelected is another name for Undefined, value 0.
 */
namespace MiviNor.Enumerations.Constants
{
    public enum ReportProblemEnum
    {
        Undefined                  = 0,
        ReportProblem              = 1,
        RequestModel               = 2,
        MiviNorBugOrTechnicalProblem = 3,
        Request3dModel = 4,
        NotSelected = Undefined,
    }
}
