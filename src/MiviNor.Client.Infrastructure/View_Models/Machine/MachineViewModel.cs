/*
 * Presents one machine for display and selection. The name is copied once at construction and can
 * then be edited apart from the stored info. Cost, efficiency, comments and lock state are read
 * live from the machine, defaulting to 0 or null along the null chain. Components are mapped anew
 * on every read, and the image URI is resolved through the cache on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Interface.NcMachine;

namespace MiviNor.Client.Infrastructure.View_Models.Machine
{
    /// <summary>
    /// A machine of the user for display and selection. A null MachineExt stands for no machine.
    /// </summary>
    public class MachineViewModel : NotifyObject
    {
        private readonly IImageCacheService _imageCacheService;
        private string _name;
        private Uri _imageUri;

        public MachineViewModel(INcMachineExt machineExt, IImageCacheService imageCacheService)
        {
            MachineExt = machineExt;
            _imageCacheService = imageCacheService;
            // This is a snapshot: later changes to the machine info do not update Name, and
            // setting Name does not write back to the info.
            _name = machineExt?.Machine?.MachineInfo?.Name;
        }

        public INcMachineExt MachineExt { get; }

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, nameof(Name)); }
        }

        private INcMachineInfo Info => MachineExt?.Machine?.MachineInfo;

        /// <summary>
        /// A missing machine or info gives 0, which is also the value for no machine at all.
        /// </summary>
        public int MachineHourlyCost => Info?.CostPerHour ?? 0;

        public decimal Efficiency => Info?.Efficiency ?? 0m;

        public string Comments => Info?.Description;

        /// <summary>
        /// The machine counts as locked exactly when lock info is present, whoever holds the lock.
        /// </summary>
        public bool IsLocked => MachineExt?.Machine?.LockInfo != null;

        public string LockedByUserName => MachineExt?.Machine?.LockInfo?.LockedBy?.DisplayName;

        /// <summary>
        /// Each get builds a new list of new view models, so edits or subscriptions on a returned
        /// component are lost on the next read.
        /// </summary>
        public IList<MachineComponentViewModel> Components => MachineExt?.Machine?.Spindles?.Select(p => p.ToTurretOrSpindleViewModel()).ToList()
                                                             ?? new List<MachineComponentViewModel>();

        public Uri ImageUri
        {
            get
            {
                // The lookup runs only with a cache service and a positive image id. A found URI
                // is kept for later gets, while a null result is looked up again on the next get.
                if (_imageUri == null && _imageCacheService != null && MachineExt?.Machine != null && MachineExt.Machine.ImageId > 0)
                {
                    _imageUri = ImageHelper.GetMachineImageUriByImageId(MachineExt.Machine.ImageId, _imageCacheService);
                }
                return _imageUri;
            }
        }
    }
}
