namespace MiviNor.Interface
{
    /// <summary>
    /// Feed and speed model for threading, built on the turning base.
    /// </summary>
    public interface IFeedAndSpeedThreadingModel : IFeedAndSpeedTurningModelBase
    {
    }
}
