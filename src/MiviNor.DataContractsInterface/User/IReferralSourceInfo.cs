/*
 * Referral source option with a sort sequence, a free-text flag, its own drop-down options and a
 * settable details string.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.User
{
    public interface IReferralSourceInfo
    {
        short Id { get; }
        string Name { get; }
        short Sequence { get; }
        bool IsFreeTextSupported { get; }
        List<IDropDownListOption> DropDownListOptions { get; }
        string AdditionalReferralSourceDetails { get; set; }
    }
}
