/*
 * Industry option with a sort sequence; OtherIndustry is its only settable property.
 */
namespace MiviNor.DataContractsInterface.User
{
    public interface IIndustryInfo
    {
        short Id { get; }
        string Name { get; }
        short Sequence { get; }
        bool IsOtherIndustry { get; }
        string OtherIndustry { get; set; }
    }
}
