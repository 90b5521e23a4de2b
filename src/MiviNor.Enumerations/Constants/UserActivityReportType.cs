/*
 * Bit flags choosing which user activity reports to build, from bit 0x2 to 0x20000, with report
 * options held in a second flags enum.
 */
using System;

namespace MiviNor.Enumerations.Constants
{
    [Flags]
    public enum UserActivityReportType
    {
        Undefined                      = 0x0000,
        McUser                         = 0x0002,
        McJob                          = 0x0004,
        McJobDetails                   = 0x0008,
        McOrder                        = 0x0010,
        McOrderDetails                 = 0x0020,
        McGlobalAvailability           = 0x0040,
        McFilters                      = 0x0080,
        McAdvisor                      = 0x0100,
        McCustomToolConfigUsage        = 0x0200,
        McCustomToolRequestAndCreateQuote = 0x0400,
        McCustomToolIntegration        = 0x0800,
        McDailyPendingOrders           = 0x1000,
        McDailyNewJaldetiaUsers            = 0x2000,
        McDailyProcessedOrders         = 0x4000,
        McMyToolsDetails               = 0x8000,
        McMyWorkholdingsDetails       = 0x10000,
        McUserSession                  = 0x20000,

        /// <summary>
        /// ~0x0000 is -1, with every bit set, so AllTypes tests true under HasFlag for each report
        /// type.
        /// </summary>
        AllTypes                       = ~0x0000,
    }

    [Flags]
    public enum UserActivityReportOption
    {
        /// <summary>
        /// Undefined is 0, and HasFlag(0) is true for any value, so testing for it in either enum
        /// tells nothing.
        /// </summary>
        Undefined                      = 0x0000,
        PrivateLabelJaldetiaIxrivik     = 0x0002,
        PrivateLabelJaldetiaDalnovel          = 0x0004,
        /// <summary>
        /// FormatTsv can be set alongside a private label bit.
        /// </summary>
        FormatTsv                      = 0x0008,
        PrivateLabelMiviNor     = 0x0010,
    }
}
