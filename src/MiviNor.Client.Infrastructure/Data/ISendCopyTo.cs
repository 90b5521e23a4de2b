/*
 * Exposes a single SimpleCommand for the send-copy action.
 */
using MiviNor.Client.Infrastructure.Commands;

namespace MiviNor.Client.Infrastructure.Data
{
    public interface ISendCopyTo
    {
        SimpleCommand SendCopyToCommand { get; }
    }
}
