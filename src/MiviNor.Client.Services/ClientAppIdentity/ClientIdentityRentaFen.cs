/*
 * Supplies the generic, unlabelled identity: PrivateLabel is None, the application name is fixed,
 * and no version upgrade URL prefix is given. Unlike the single-brand identities, it holds one
 * brand list for its lifetime. That list is either passed to the constructor or filled with a
 * built-in set of brands.
 */
using System.Collections.Generic;
using MiviNor.Client.ServicesInterface.ClientAppIdentity;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

namespace MiviNor.Client.Services.ClientAppIdentity
{
  public class ClientIdentityRentaFen : ClientIdentityBase
  {
    public override ClientAppPrivateLabel PrivateLabel => ClientAppPrivateLabel.None;

    /// <summary>
    /// This returns the same list instance on every read, so changes made through it are kept and
    /// seen by later readers.
    /// </summary>
    public override IList<Brand> SupportedBrands => _supportedBrands;

    public override string ApplicationName => "MiviNor App";

    /// <summary>
    /// This returns null in place of the base class prefix.
    /// </summary>
    public override string VersionUpgradeUrlBrandPrefix => null;

    private readonly IList<Brand> _supportedBrands = new ListThreadSafe<Brand>();

    /// <summary>
    /// A non-null argument is stored by reference, so later changes the caller makes to it show
    /// through SupportedBrands. An empty list is non-null and is kept, which leaves no supported
    /// brands. Passing null, or omitting the argument, selects the default list below.
    /// </summary>
    public ClientIdentityRentaFen(IList<Brand> supportedBrands = null)
    {
      if (supportedBrands != null)
      {
        _supportedBrands = supportedBrands;
        return;
      }
      // This default is built once per instance and includes brands that have their own dedicated
      // identity classes, such as Brand.Jaldetia, Brand.Eldatix and Brand.Prototype.
      _supportedBrands = new ListThreadSafe<Brand>
      {
        Brand.Jaldetia, Brand.Dalnovel, Brand.Talrodex, Brand.Melvirix, Brand.ZenneLia, Brand.Command, Brand.Eldatix,
        Brand.Raptor, Brand.Prototype, Brand.Destiny, Brand.QuavarixCutting, Brand.Valvilia, Brand.Zalvivia,
        Brand.Laramy, Brand.Kodiak, Brand.AlliedMachineEquipment, Brand.Melvirix620, Brand.Winona, Brand.Ixrivik,
        Brand.IxrivikKordel, Brand.CalteLor, Brand.Ims, Brand.Garvarix, Brand.LittlePrecision, Brand.LittlePrecisionProgrind,
        Brand.LittlePrecisionKonmay, Brand.CyteTo, Brand.Sgs, Brand.Fenvito, Brand.Taegu, Brand.Magafor,
        Brand.RedLine, Brand.Mebro, Brand.Pollak, Brand.Engis, Brand.BribeRix, Brand.TalviVan, Brand.Cutting,
        Brand.Quarofen, Brand.Ewsmachinetools, Brand.Faria, Brand.BridaZo, Brand.ElrenorTool, Brand.ProProduction,
        Brand.ProMetals, Brand.ProDusa, Brand.ProMold, Brand.ProAero, Brand.MANormaMitchell, Brand.AmericanMelrodex,
        Brand.TapExtension, Brand.ELVIFENAlbefen
      };
    }
  }
}
