using System;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Services
{
    /// <summary>
    /// Asks the user for the recipients of an NC machine and sends it through SendEmailsFunc;
    /// invites to unknown recipients go through SendUserInvite.
    /// </summary>
    public interface ISendNcMachineService
    {
        Func<IEmailDataRequestInfo, List<ISendUserNcMachineResult>> SendEmailsFunc { get; set; }
        Action<IInviteUserRequest> SendUserInvite { get; set; }
        List<ISendUserNcMachineResult> SendNcMachineToRecipient(IContext context);
        List<ISendUserNcMachineResult> ResendNcMachineToRecipient();
    }
}
