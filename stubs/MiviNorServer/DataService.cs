// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// Data.svc — the property definitions of catalogue.xml, and the values of its materials under a material standard.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MiviNor.DataContracts;
using MiviNor.Enumerations.Constants;

namespace MiviNorServer
{
    public static class DataService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("Data", "Properties", call =>
            {
                state.RequireSession(call);
                return catalogue.Properties.ToList();
            });
            // The selected ("[id];...") standards' designations of the materials (the only objects kept with such values) that pass
            // the where clause "[id] like 'text'" ('%' any text), one value per material and standard.
            router.Add("Data", "GetValuesFreeForm", call =>
            {
                state.RequireSession(call);
                var selected = (call.Arg(MiviNor.Common.Core.ArgumentNames.Select) ?? "").Split(';', System.StringSplitOptions.RemoveEmptyEntries).Select(s => Regex.Match(s, @"\d+").Value).ToList();
                var where = Regex.Match(call.Arg(MiviNor.Common.Core.ArgumentNames.Where) ?? "", @"^\[(?<id>\d+)\] like '(?<text>.*)'$");
                if (!where.Success)
                    throw ServiceFault.Argument("where", "The where clause '" + call.Arg(MiviNor.Common.Core.ArgumentNames.Where) + "' cannot be read.");
                var like = new Regex("^" + Regex.Escape(where.Groups["text"].Value.Replace("''", "'")).Replace("%", ".*") + "$", RegexOptions.IgnoreCase);
                return MaterialService.Standards(catalogue).Where(s => selected.Contains(s.Id.ToString()))
                    .SelectMany(s => catalogue.Materials.Where(m => m.Values.ContainsKey(s.Name) && (where.Groups["id"].Value != s.Id.ToString() || like.IsMatch(m.Values[s.Name])))
                        .Select(m => new ObjectPropertyValue { ObjectId = m.Id, PropertyId = (PropId)s.Id, StringValue = m.Values[s.Name] })).ToList();
            });
        }
    }
}
