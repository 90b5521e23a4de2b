/*
 * Delegate type of WorkgroupJoinedEvent; handlers receive the IWorkgroupInfo of the workgroup.
 */
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.Infrastructure.Controllers
{
    public delegate void WorkgroupJoinedEventHandler(IWorkgroupInfo workgroupInfo);
}
