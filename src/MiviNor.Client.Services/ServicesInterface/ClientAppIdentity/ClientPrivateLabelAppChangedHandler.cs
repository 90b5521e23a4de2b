namespace MiviNor.Client.ServicesInterface.ClientAppIdentity
{
    /// <summary>Raised when the application's private-label identity is replaced.</summary>
    public delegate void ClientPrivateLabelAppChangedHandler(object sender, IClientAppIdentity oldAppIdentity, IClientAppIdentity newAppIdentity);
}
