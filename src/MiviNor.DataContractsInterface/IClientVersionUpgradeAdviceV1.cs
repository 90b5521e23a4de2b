/*
 * Pairs the current and advised client version with a day count for expiry warnings.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IClientVersionUpgradeAdviceV1
    {
        IClientVersionStatusV1 Current { get; }
        IClientVersionStatusV1 Advised { get; }
        short DaysInAdvanceToStartWarningAboutExpire { get; }
    }
}
