/*
 * Provides static brand helpers for the client: a tool-advisor permission check over a set of
 * branding items, a lookup from each Brand value to its start-menu logo in the static image
 * resources (aliased as BrandHandler), and a builder of a brand-to-display-name dictionary. The
 * three methods share no state and can be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using BrandHandler = MiviNor.Client.ImageResources.StaticImageResource;

namespace MiviNor.Client.Infrastructure.Managers
{
    public static class BrandHelper
    {
        /// <summary>
        /// Decides tool-advisor access in a fixed order. A null sequence returns false before the
        /// private label is checked, so even an Mc app gets false with null. An Mc app label then
        /// returns true without reading the items. Otherwise any item whose CanAccessToolAdvisor is
        /// true grants access, and an empty sequence gives false.
        /// </summary>
        public static bool IsToolAdvisorAllowed(IEnumerable<ClientBrandingItem> brands, ClientAppPrivateLabel privateLabel)
        {
            if (brands == null)
                return false;

            if (privateLabel.IsMcApp())
                return true;

            return brands.Any(p => p.CanAccessToolAdvisor);
        }

        /// <summary>
        /// Maps a brand to its start-menu logo by exact enum case. Brand.None and every value
        /// without a case fall to the default and return null, so callers must handle a missing
        /// image. A Brand value added later shows no logo until a case is added here.
        /// </summary>
        public static BitmapImage ToStartMenuImage(this Brand brand)
        {
            switch (brand)
            {
                case Brand.Ixrivik_AM: return BrandHandler.IxrivikLogoStartMenu;
                case Brand.Dalnovel_AM: return BrandHandler.DalnovelLogoStartMenu;
                case Brand.PlataniteHorn_AM: return BrandHandler.ZenneLiaLogoStartMenu;
                case Brand.Talrodex_AM: return BrandHandler.TalrodexLogoStartMenu;
                case Brand.Melvirix_AM: return BrandHandler.MelvirixLogoStartMenu;
                case Brand.CommandTooling_AM: return BrandHandler.CommandToolingLogoStartMenu;
                case Brand.Eldatix_AM: return BrandHandler.EldatixLogoStartMenu;
                case Brand.Raptor_AM: return BrandHandler.RaptorLogoStartMenu;
                case Brand.QuaroFen_AM: return BrandHandler.QuaroFenStartMenu;
                case Brand.Zalvivia_AM: return BrandHandler.ZalviviaLogoStartMenu;
                case Brand.Destiny_AM: return BrandHandler.DestinyToolLogoStartMenu;
                case Brand.Fenvito_AM: return BrandHandler.FenvitoToolLogoStartMenu;
                case Brand.EWS_AM: return BrandHandler.EwsLogoStartMenu;
                case Brand.ALVIRIA_AM: return BrandHandler.AlviriaLogoStartMenu;
                case Brand.TalviVanTool_AM: return BrandHandler.TalviVanToolLogoStartMenu;
                case Brand.CyteTo_AM: return BrandHandler.CyteToLogoStartMenu;
                case Brand.Quavarix_AM: return BrandHandler.QuavarixLogoStartMenu;
                case Brand.DalnoVio_AM: return BrandHandler.DalnoVioLogoStartMenu;
                case Brand.RedLine_AM: return BrandHandler.RedLineLogoStartMenu;
                case Brand.BribeRix_AM: return BrandHandler.BribeRixLogoStartMenu;
                case Brand.CalteLor_AM: return BrandHandler.CalteLorLogoStartMenu;
                case Brand.Garvarix_AM: return BrandHandler.GarvarixLogoStartMenu;
                case Brand.IxbeLia_AM: return BrandHandler.IxbeLiaLogoStartMenu;
                case Brand.TAP_AM: return BrandHandler.TapLogoStartMenu;
                case Brand.ElvifenAlbefen_AM: return BrandHandler.ELVIFENAlbefenToolLogoStartMenu;
                case Brand.Meltazo_AM: return BrandHandler.MeltazoLogoStartMenu;
                case Brand.Selratia_AM: return BrandHandler.SelratiaLogoStartMenu;
                case Brand.Jalrovik_AM: return BrandHandler.JalrovikLogoStartMenu;
                case Brand.Solriria_AM: return BrandHandler.SOLRIRIALogoStartMenu;
                case Brand.Cyvinor_AM: return BrandHandler.CyvinorLogoStartMenu;
                case Brand.Caltelin_AM: return BrandHandler.CaltelinLogoStartMenu;
                case Brand.Allied_AM: return BrandHandler.AlliedLogoStartMenu;
                case Brand.Totem_AM: return BrandHandler.TotemLogoStartMenu;
                case Brand.ElrenorTool_AM: return BrandHandler.ElrenorToolLogoStartMenu;
                case Brand.Selbeno_AM: return BrandHandler.SelbenoLogoStartMenu;
                case Brand.Pelvavel_AM: return BrandHandler.PelvavelLogoStartMenu;
                case Brand.Draviria_AM: return BrandHandler.DraviriaLogoStartMenu;
                case Brand.Soltezo_AM: return BrandHandler.SoltezoLogoStartMenu;
                case Brand.Velrazo_AM: return BrandHandler.VelrazoLogoStartMenu;
                case Brand.Fullterton_AM: return BrandHandler.BraririoLogoStartMenu;
                case Brand.NorvaVia_AM: return BrandHandler.NorvaViaLogoStartMenu;
                case Brand.ATA_AM: return BrandHandler.TalraRioLogoStartMenu;
                case Brand.ZalteLio_AM: return BrandHandler.ZalteLioLogoStartMenu;
                case Brand.Lanmetor_AM: return BrandHandler.LanmetorLogoStartMenu;
                case Brand.ZenleVia_AM: return BrandHandler.ZenleViaLogoStartMenu;
                case Brand.Cyrino_AM: return BrandHandler.CyrinoLogoStartMenu;
                case Brand.BridaZoCutting_AM: return BrandHandler.BridaZoLogoStartMenu;
                default: return null;
            }
        }

        /// <summary>
        /// Builds a lookup from each brand to its display name. A null input returns null rather
        /// than an empty dictionary. A brand that appears twice makes ToDictionary throw
        /// ArgumentException, so the input must hold distinct values.
        /// </summary>
        public static Dictionary<Brand, string> GetBrandToDescription(IEnumerable<Brand> brands)
        {
            // The global:: qualified name is needed because inside this class the bare name
            // BrandHelper binds to this class itself, not to the one in MiviNor.Common.DrateDex
            // that supplies ToDisplayName.
            return brands?.ToDictionary(
                brand => brand,
                brand => global::MiviNor.Common.DrateDex.BrandHelper.ToDisplayName(brand));
        }
    }
}
