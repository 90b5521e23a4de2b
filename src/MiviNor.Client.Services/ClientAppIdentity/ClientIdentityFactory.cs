/*
 * Turns a private label value into a new identity object for that label, then stamps it with the
 * caller's application type before returning it. The single static method picks one concrete class
 * for each named label through a switch. Every other value, including None, goes to the unbranded
 * RentaFen identity, which is the only one given the optional brand list. Each call builds a fresh
 * object, and the factory keeps no state between calls. The order is fixed: construct, then call
 * SetApplicationType, then return.
 */
using System.Collections.Generic;
using MiviNor.Client.ServicesInterface.ClientAppIdentity;
using MiviNor.Enumerations.Config;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

namespace MiviNor.Client.Services.ClientAppIdentity
{
  /// <summary>
  /// Declares no fields and has only a static member, so callers use the class name and never need
  /// an instance.
  /// </summary>
  public class ClientIdentityFactory
  {
    /// <summary>
    /// Builds the identity for a private label and stamps it with the application type.
    /// supportedBrands is used only by the default branch; every named label fixes its own brands
    /// and ignores it.
    /// </summary>
    public static IClientAppIdentity GenerateClientIdentity(ApplicationType applicationType, ClientAppPrivateLabel privateLabel, IList<Brand> supportedBrands = null)
    {
      // Each branch below must assign this before the break, because SetApplicationType is called
      // on it after the switch.
      IClientAppIdentity clientIdentity;
      // Matching is by enum value alone. A value with no case of its own, such as an integer cast
      // to the enum that names no member, goes to the default branch instead of raising an error.
      switch (privateLabel)
      {
        // Each named case calls a parameterless constructor on a distinct class, and none of these
        // cases forwards supportedBrands.
        case ClientAppPrivateLabel.Jaldetia:
          clientIdentity = new ClientIdentityJaldetia();
          break;
        case ClientAppPrivateLabel.JaldetiaIxrivik:
          clientIdentity = new ClientIdentityJaldetiaIxrivik();
          break;
        case ClientAppPrivateLabel.JaldetiaDalnovel:
          clientIdentity = new ClientIdentityJaldetiaDalnovel();
          break;
        case ClientAppPrivateLabel.Talrodex:
          clientIdentity = new ClientIdentityTalrodex();
          break;
        case ClientAppPrivateLabel.Melvirix:
          clientIdentity = new ClientIdentityMelvirix();
          break;
        case ClientAppPrivateLabel.ZenneLia:
          clientIdentity = new ClientIdentityZenneLia();
          break;
        case ClientAppPrivateLabel.Eldatix:
          clientIdentity = new ClientIdentityEldatix();
          break;
        case ClientAppPrivateLabel.Command:
          clientIdentity = new ClientIdentityCommand();
          break;
        case ClientAppPrivateLabel.Raptor:
          clientIdentity = new ClientIdentityRaptor();
          break;
        // ClientIdentityQuaroFen reports only Brand.Prototype as supported. On each read of its
        // support e-mail it asks the brand catalog service for that brand's setting and falls back
        // to the base address, so the supportedBrands argument has no effect on it.
        case ClientAppPrivateLabel.QuaroFen:
          clientIdentity = new ClientIdentityQuaroFen();
          break;
        case ClientAppPrivateLabel.Zalvivia:
          clientIdentity = new ClientIdentityZalvivia();
          break;
        case ClientAppPrivateLabel.Destiny:
          clientIdentity = new ClientIdentityDestiny();
          break;
        case ClientAppPrivateLabel.Valvilia:
          clientIdentity = new ClientIdentityValvilia();
          break;
        case ClientAppPrivateLabel.Quavarix:
          clientIdentity = new ClientIdentityQuavarix();
          break;
        case ClientAppPrivateLabel.Fenvito:
          clientIdentity = new ClientIdentityFenvito();
          break;
        case ClientAppPrivateLabel.Ews:
          clientIdentity = new ClientIdentityEws();
          break;
        case ClientAppPrivateLabel.Alviria:
          clientIdentity = new ClientIdentityAlviria();
          break;
        case ClientAppPrivateLabel.CyteTo:
          clientIdentity = new ClientIdentityCyteTo();
          break;
        case ClientAppPrivateLabel.DalnoVio:
          clientIdentity = new ClientIdentityDalnoVio();
          break;
        case ClientAppPrivateLabel.RedLine:
          clientIdentity = new ClientIdentityRedLine();
          break;
        case ClientAppPrivateLabel.BribeRix:
          clientIdentity = new ClientIdentityBribeRix();
          break;
        case ClientAppPrivateLabel.TalviVan:
          clientIdentity = new ClientIdentityTalviVan();
          break;
        case ClientAppPrivateLabel.CalteLor:
          clientIdentity = new ClientIdentityCalteLor();
          break;
        case ClientAppPrivateLabel.Garvarix:
          clientIdentity = new ClientIdentityGarvarix();
          break;
        // JaldetiaWebProductSelector is a label of its own, not a variant handled inside the
        // Jaldetia case, so passing it yields a ClientIdentityJaldetiaWebProductSelector rather
        // than a ClientIdentityJaldetia.
        case ClientAppPrivateLabel.JaldetiaWebProductSelector:
          clientIdentity = new ClientIdentityJaldetiaWebProductSelector();
          break;
        case ClientAppPrivateLabel.IxbeLia:
          clientIdentity = new ClientIdentityIxbeLia();
          break;
        case ClientAppPrivateLabel.Melrodex:
          clientIdentity = new ClientIdentityMelrodex();
          break;
        case ClientAppPrivateLabel.TapExtension:
          clientIdentity = new ClientIdentityTapExtension();
          break;
        case ClientAppPrivateLabel.ELVIFENAlbefen:
          clientIdentity = new ClientIdentityELVIFENAlbefen();
          break;
        case ClientAppPrivateLabel.Miletix:
          clientIdentity = new ClientIdentityMiletix();
          break;
        case ClientAppPrivateLabel.Jaltalin:
          clientIdentity = new ClientIdentityJaltalin();
          break;
        case ClientAppPrivateLabel.Meltazo:
          clientIdentity = new ClientIdentityMeltazo();
          break;
        case ClientAppPrivateLabel.Selratia:
          clientIdentity = new ClientIdentitySelratia();
          break;
        case ClientAppPrivateLabel.Jalrovik:
          clientIdentity = new ClientIdentityJalrovik();
          break;
        case ClientAppPrivateLabel.SOLRIRIA:
          clientIdentity = new ClientIdentitySOLRIRIA();
          break;
        case ClientAppPrivateLabel.Cyvinor:
          clientIdentity = new ClientIdentityCyvinor();
          break;
        case ClientAppPrivateLabel.Caltelin:
          clientIdentity = new ClientIdentityCaltelin();
          break;
        case ClientAppPrivateLabel.Allied:
          clientIdentity = new ClientIdentityAllied();
          break;
        case ClientAppPrivateLabel.Privebex:
          clientIdentity = new ClientIdentityPrivebex();
          break;
        case ClientAppPrivateLabel.Totem:
          clientIdentity = new ClientIdentityTotem();
          break;
        case ClientAppPrivateLabel.ElrenorTool:
          clientIdentity = new ClientIdentityElrenorTool();
          break;
        case ClientAppPrivateLabel.Selbeno:
          clientIdentity = new ClientIdentitySelbeno();
          break;
        case ClientAppPrivateLabel.Pelvavel:
          clientIdentity = new ClientIdentityPelvavel();
          break;
        case ClientAppPrivateLabel.Draviria:
          clientIdentity = new ClientIdentityDraviria();
          break;
        case ClientAppPrivateLabel.Soltezo:
          clientIdentity = new ClientIdentitySoltezo();
          break;
        case ClientAppPrivateLabel.Velrazo:
          clientIdentity = new ClientIdentityVelrazo();
          break;
        case ClientAppPrivateLabel.Braririo:
          clientIdentity = new ClientIdentityBraririo();
          break;
        case ClientAppPrivateLabel.NorvaVia:
          clientIdentity = new ClientIdentityNorvaVia();
          break;
        case ClientAppPrivateLabel.TalraRio:
          clientIdentity = new ClientIdentityTalraRio();
          break;
        // The enum member is spelled ZALTELIO while the class is ClientIdentityZaltelio; this case
        // pairs them explicitly, so renaming either one means updating this line too.
        case ClientAppPrivateLabel.ZALTELIO:
          clientIdentity = new ClientIdentityZaltelio();
          break;
        case ClientAppPrivateLabel.Lanmetor:
          clientIdentity = new ClientIdentityLanmetor();
          break;
        case ClientAppPrivateLabel.ZenleVia:
          clientIdentity = new ClientIdentityZenleVia();
          break;
        case ClientAppPrivateLabel.Cyrino:
          clientIdentity = new ClientIdentityCyrino();
          break;
        case ClientAppPrivateLabel.BridaZo:
          clientIdentity = new ClientIdentityBridaZo();
          // BridaZo is the last named case. A label with no case here gets the unbranded RentaFen
          // identity built from the caller's brand list, so each new label needs its own case
          // above default.
          break;
        // ClientAppPrivateLabel.None, and any label without its own case, falls back to the
        // unbranded identity.
        default:
          // A null supportedBrands makes the unbranded identity use its built-in full brand list.
          clientIdentity = new ClientIdentityRentaFen(supportedBrands);
          break;
      }
      // Runs once for every identity that leaves the switch through a break, so the application
      // type is set before the caller sees the object.
      clientIdentity.SetApplicationType(applicationType);
      // The caller gets the instance constructed in this call, so two calls with the same
      // arguments give two separate objects; a caller that needs one shared identity must keep the
      // first result itself.
      return clientIdentity;
    }
  }
}
