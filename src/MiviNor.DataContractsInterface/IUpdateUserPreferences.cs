/*
 * Carries preference values keyed by preference type, along with the caller's query context.
 */
using System.Collections.Generic;

using MiviNor.Enumerations.User;

namespace MiviNor.DataContractsInterface
{
    public interface IUpdateUserPreferences
    {
        IQueryContextFields QueryContext { get; }
        Dictionary<PreferenceType, string> Preferences { get; }
    }
}
