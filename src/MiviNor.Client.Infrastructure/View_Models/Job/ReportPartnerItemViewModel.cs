namespace MiviNor.Client.Infrastructure.View_Models.Job
{
    using System;
    using System.Windows.Input;
    using Commands;
    using Interface;
    using Managers;
    using MiviNor.Enumerations.Constants;
    using Services;

    /// <summary>
    /// A partner tile of the export page. The command hands the settings id, boxed as a long, to
    /// the action. A tile with a name shows the name instead of the partner's image.
    /// </summary>
    public class ReportPartnerItemViewModel : NotifyObject
    {
        private readonly IContext _context;

        public ReportPartnerItemViewModel(IContext context, long settingsId, Action<object> action, string tileName)
        {
            _context = context;
            SettingsId = settingsId;
            TileName = tileName;
            Command = new SimpleCommand(p => action(SettingsId), p => IsEnabled);
        }

        public long SettingsId { get; }

        public ICommand Command { get; }

        public string TileName { get; }

        public bool IsTileNameVisible => TileName != null;

        public int ImageId { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsNew { get; set; }

        public bool IsCustom { get; set; }

        public string ExportSettingsName { get; set; }

        public Uri ImageSource => _context.Get<IImageCacheService>().FindSynchronous(ImageId, ImageGroup.ExportPartner);
    }
}
