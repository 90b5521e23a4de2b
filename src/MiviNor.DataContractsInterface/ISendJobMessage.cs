/*
 * A message text stamped with its UTC creation time.
 */
using System;

namespace MiviNor.DataContractsInterface
{
    public interface ISendJobMessage 
    {
        DateTime CreatedUtc { get; }
        string Message { get; }
    }
}
