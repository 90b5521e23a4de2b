/*
 * Ranking view model contract. It holds visibility flags and display names, both keyed by property
 * name string, plus settable client branding.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Managers;

namespace MiviNor.Client.Infrastructure.View_Interfaces
{
    public interface IRankingViewModel
    {
        Dictionary<string, bool> VisibilityProperties { get; }
        Dictionary<string, string> PropertyNames { get; }
        ClientBrandingItem ClientBrandingInfo { get; set; }
    }
}
