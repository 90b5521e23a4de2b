/*
 * Resolves a ServerType or a UriBaseId to the list of service base URIs produced by UriBase. A
 * caller-supplied non-empty URI list takes precedence over the built-in tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Services.Types
{
    public static class UriBaseNames
    {
        /// <summary>
        /// Needs one entry per ServerType, because ServerConnectionUris throws if the enum and this
        /// map differ in count. Undefined maps to UriBaseId.Undefined, which has no UriBase
        /// instance, so resolving it throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<ServerType, UriBase.UriBaseId> __serverTypeToUriBaseIdMap = new Dictionary<ServerType, UriBase.UriBaseId>()
        {
            { ServerType.Undefined,               UriBase.UriBaseId.Undefined                   },
            { ServerType.LocalMsvs,               UriBase.UriBaseId.LocalMsvs                   },
            { ServerType.FiddlerMsvs,             UriBase.UriBaseId.FidderMsvs                  },
            { ServerType.Local,                   UriBase.UriBaseId.LocalMiviNorDev      },
            { ServerType.Fiddler,                 UriBase.UriBaseId.FiddlerMiviNorDev    },
            { ServerType.McDev,                   UriBase.UriBaseId.McDev                       },
            { ServerType.McBuild,                 UriBase.UriBaseId.McBuild                     },
            { ServerType.McQA,                    UriBase.UriBaseId.McQA                        },
            { ServerType.McStage,                 UriBase.UriBaseId.McStage                     },
            { ServerType.PreProduction,           UriBase.UriBaseId.PreProduction               },
            { ServerType.InternalProduction,      UriBase.UriBaseId.InternalProduction          },
            { ServerType.Production,              UriBase.UriBaseId.Production                  }
        };

        public static List<Uri> ServerConnectionUris(ServerType serverType, bool? overrideSsl = null, List<Uri> overrideUriBaseNames = null)
        {
            // A non-empty override is returned as the same list object, and every table check is
            // skipped. An empty list counts as no override.
            if (overrideUriBaseNames != null && overrideUriBaseNames.Any())
            {
                return overrideUriBaseNames;
            }
            if (Enum.GetValues(typeof(ServerType)).Length != __serverTypeToUriBaseIdMap.Count)
            {
                throw new BaseException(String.Format("Enum 'ServerType' has {0} value(s) but UriBaseNames.__serverTypeToUriBaseIdMap has {1}.  They should be equal.", Enum.GetValues(typeof(ServerType)).Length, __serverTypeToUriBaseIdMap.Count), logMessageType: LogMessageType.ErrorMustInvestigate);
            }

            UriBase.UriBaseId uriBaseId;
            // Fails only for a value with no key in the map, such as an undefined integer cast to
            // ServerType.
            if (!__serverTypeToUriBaseIdMap.TryGetValue(serverType, out uriBaseId))
            {
                throw new ArgumentOutOfRangeException("serverType", "Unrecognized value " + serverType);
            }

            return UriBase.ServerConnectionUri(uriBaseId, overrideSsl);
        }

        /// <summary>
        /// Uses the same override rule as ServerConnectionUris, but takes the UriBaseId directly,
        /// so the ServerType mapping and its count check are skipped.
        /// </summary>
        public static List<Uri> ServerConnectionUri(UriBase.UriBaseId uriBaseId, bool? overrideSsl = null, List<Uri> overrideUriBaseNames = null)
        {
            if (overrideUriBaseNames != null && overrideUriBaseNames.Any())
            {
                return overrideUriBaseNames;
            }

            return UriBase.ServerConnectionUri(uriBaseId, overrideSsl);
        }
    }
}
