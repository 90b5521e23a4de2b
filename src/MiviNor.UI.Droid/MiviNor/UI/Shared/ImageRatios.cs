/*
 * Static lookup table that pairs image resource paths with a precomputed double value for each
 * image, built once when the class is first used. The table is filled only through a collection
 * initializer, and nothing here reads or changes it afterwards. Callers decide how the values are
 * used and what happens for a path that is not listed.
 */
using System.Collections.Generic;

namespace MiviNor.UI.Shared
{
    // ReSharper disable once InconsistentNaming
    internal static class ImageRatios
    {
        /// <summary>
        /// readonly fixes only the reference: any code in the assembly can still add, change or
        /// remove entries. Keys use the default string comparer, so lookups are exact, ordinal and
        /// case-sensitive, and a path that differs only in case or slash direction is not found.
        /// Reading a missing key through the indexer throws KeyNotFoundException, while TryGetValue
        /// returns false instead. The initializer calls Add for each entry, so a duplicate path
        /// here would throw ArgumentException during type initialization, which surfaces as
        /// TypeInitializationException on first use of the class.
        /// </summary>
        internal static readonly Dictionary<string, double> Cache = new Dictionary<string, double>
        {
            {"/Icons/FromDesktop/bestfit.png", 1.4895833333333333},
            {"/Icons/FromDesktop/branding/cyteto/logo.png", 2.62},
            {"/Icons/FromDesktop/branding/allied/logo.png", 5.1066666666666665},
            {"/Icons/FromDesktop/branding/talrario/logo.png", 0.86},
            {"/Icons/FromDesktop/branding/zenlevia/logo.png", 5.1066666666666665},
            {"/Icons/FromDesktop/branding/selratia/logo.png", 3.2533333333333334},
            {"/Icons/FromDesktop/branding/command/logo.png", 2.8},
            {"/Icons/FromDesktop/branding/garvarix/logo.png", 6.1},
            {"/Icons/FromDesktop/branding/selbeno/logo.png", 8.44},
            {"/Icons/FromDesktop/branding/destiny/logo.png", 4.28},
            {"/Icons/FromDesktop/branding/zaltelio/logo.png", 3.061224489795918},
            {"/Icons/FromDesktop/branding/caltelin/logo.png", 2.5},
            {"/Icons/FromDesktop/branding/ews/logo.png", 2.5},
            {"/Icons/FromDesktop/branding/quarofen/logo.png", 3.1},
            {"/Icons/FromDesktop/branding/braririo/logo.png", 2.9545454545454546},
            {"/Icons/FromDesktop/branding/solriria/logo.png", 4.135135135135135},
            {"/Icons/FromDesktop/branding/briberix/logo.png", 2.34375},
            {"/Icons/FromDesktop/branding/lanmetor/logo.png", 1.24},
            {"/Icons/FromDesktop/branding/draviria/logo.png", 4.642857142857143},
            {"/Icons/FromDesktop/branding/fenvito/logo.png", 2.06},
            {"/Icons/FromDesktop/branding/quavarix/logo.png", 3.64},
            {"/Icons/FromDesktop/branding/talrodex/logo.png", 2.0533333333333332},
            {"/Icons/FromDesktop/branding/privebex/logo.png", 4.264705882352941},
            {"/Icons/FromDesktop/branding/ixrivik/logo.png", 5.405405405405405},
            {"/Icons/FromDesktop/branding/cyvinor/logo.png", 1.9733333333333334},
            {"/Icons/FromDesktop/branding/melrodex/logo.png", 3.96},
            {"/Icons/FromDesktop/branding/jalroviksgs/logo.png", 3},
            {"/Icons/FromDesktop/branding/jalrovik/logo.png", 3.28},
            {"/Icons/FromDesktop/branding/lmtonsrud/logo.png", 2.6933333333333334},
            {"/Icons/FromDesktop/branding/miletix/logo.png", 3.0933333333333333},
            {"/Icons/FromDesktop/branding/ixbelia/logo.png", 1.2533333333333334},
            {"/Icons/FromDesktop/branding/cyrino/logo.png", 1},
            {"/Icons/FromDesktop/branding/norvavia/logo.png", 3.061224489795918},
            {"/Icons/FromDesktop/branding/pelvavel/logo.png", 3},
            {"/Icons/FromDesktop/branding/melvirix/logo.png", 3.230769230769231},
            {"/Icons/FromDesktop/branding/talvivan/logo.png", 1.5135135135135136},
            {"/Icons/FromDesktop/branding/osgtool/logo.png", 2.8},
            {"/Icons/FromDesktop/branding/zennelia/logo.png", 4.76},
            {"/Icons/FromDesktop/branding/velrazo/logo.png", 2.466666666666667},
            {"/Icons/FromDesktop/branding/raptor/logo.png", 2.98},
            {"/Icons/FromDesktop/branding/redline/logo.png", 4.02},
            {"/Icons/FromDesktop/branding/meltazo/logo.png", 3.4},
            {"/Icons/FromDesktop/branding/caltelor/logo.png", 5.4},
            {"/Icons/FromDesktop/branding/valvilia/logo.png", 6.26},
            {"/Icons/FromDesktop/branding/soltezo/logo.png", 3.111111111111111},
            {"/Icons/FromDesktop/branding/dalnovio/logo.png", 4.06},
            {"/Icons/FromDesktop/branding/tapextension/logo.png", 4.545454545454546},
            {"/Icons/FromDesktop/branding/totem/logo.png", 2.6666666666666665},
            {"/Icons/FromDesktop/branding/jaltalin/logo.png", 2.2615384615384615},
            {"/Icons/FromDesktop/branding/zalvivia/logo.png", 3.216666666666667},
            {"/Icons/FromDesktop/branding/dalnovel/logo.png", 2.9324324324324325},
            {"/Icons/FromDesktop/branding/alviria/logo.png", 3},
        };
    }
}
