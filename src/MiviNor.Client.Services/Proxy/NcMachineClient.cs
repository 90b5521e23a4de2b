/*
 * Maps NC machines and their spindles and turrets to and from property-group records held by a
 * remote NC machine service. Each machine is stored as a base property group tagged with group id
 * 1, plus one group per spindle (id 2) or turret (id 3). Each group is a list of property values
 * keyed by property id; values are sent as invariant-formatted strings and read back as numeric or
 * string values. Writes build a value list and an NcMachineDataUpdateContext and call the service
 * client's add or update method. Reads fetch group instance data and rebuild domain objects
 * through the private helpers, which sort non-base groups into spindles or turrets by the name
 * property they carry.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;
using MiviNor.DataContracts;
using MiviNor.DataContracts.NcMachine;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Oav;
using MiviNor.Interface;
using MiviNor.Interface.NcMachine;
using System;
using System.Collections.Generic;
using System.Linq;
using PropertyGroupValueServiceData = MiviNor.DataContracts.ClientUserNcMachGroupPropertyValue;

namespace MiviNor.Client.Services.Proxy
   {
   public class NcMachineClient
      {
      #region Properties

      /// <summary>
      /// Group id 1 marks the general (base) machine group. ReadNcMachine identifies the base group
      /// only by this value, so every value in that group must carry it.
      /// </summary>
      private Int32 BaseGroupId
         {
         get { return 1; }
         }

      /// <summary>
      /// Group id 2 is written on every spindle value by AddNcSpindle and UpdateNcSpindle. On
      /// reading, spindles are recognised by the SpindleName property, not by this id.
      /// </summary>
      private Int32 SpindleGroupId
         {
         get { return 2; }
         }

      /// <summary>
      /// Group id 3 is written on every turret value by AddNcTurret and UpdateNcTurret. On reading,
      /// turrets are recognised by the TurretName property, not by this id.
      /// </summary>
      private Int32 TurretGroupId
         {
         get { return 3; }
         }

      private INcMachineServiceClient ServiceClient { get; set; }

      /// <summary>
      /// Passed to most service calls. Its CurrentQueryContext supplies the brands for every update
      /// context built here.
      /// </summary>
      private IApplicationSettings CurrentSettings { get; set; }

      #endregion Properties

      #region Ctor

      /// <summary>
      /// Stores both dependencies without checking them, so a null argument only fails on first
      /// use.
      /// </summary>
      public NcMachineClient(INcMachineServiceClient serviceClient, IApplicationSettings currentSettings)
         {
         this.ServiceClient = serviceClient;
         this.CurrentSettings = currentSettings;
         }

      #endregion Ctor

      #region NcMachine

      /// <summary>
      /// Makes two service calls: one creates the machine record and returns its id, and the second
      /// adds a base property group with default values. The returned machine is built locally from
      /// the same defaults instead of being read back from the service.
      /// </summary>
      public INcMachine AddNcMachineForCurrentUser()
         {
         var ncMachineId = this.ServiceClient.CreateUserNcMachineForCurrentUser(CurrentSettings);

         // The cost default is formatted with ToStringInvariant so the stored text does not depend
         // on the current culture. Efficiency is not sent on creation, although UpdateNcMachine
         // sends it.
         var ncMachineProps = new List<IClientUserNcMachGroupPropertyValue>
            {
            new PropertyGroupValueServiceData{NcMachinePropertyGroupId=this.BaseGroupId,PropertyId=PropId.MachineFileName, StringValue="Default"},
            new PropertyGroupValueServiceData{NcMachinePropertyGroupId=this.BaseGroupId,PropertyId=PropId.MachineDescription, StringValue=""},
            new PropertyGroupValueServiceData{NcMachinePropertyGroupId=this.BaseGroupId,PropertyId=PropId.MachineCostPerHour, StringValue=0.ToStringInvariant()},
            new PropertyGroupValueServiceData{NcMachinePropertyGroupId=this.BaseGroupId,PropertyId=PropId.MtconnectAddress, StringValue=""},
            };

         // Copies the whole current query context, whereas the update methods build one from
         // brands, the machine's units and English.
         var dataUpdateContext = new NcMachineDataUpdateContext { QueryContextFields = new MiviNor.DataContracts.QueryContextFields(this.CurrentSettings.CurrentQueryContext), UserNcMachineId = ncMachineId, GroupPropertyValues = ncMachineProps };

         var ncMachinePropertyGroupId = this.ServiceClient.AddUserNcMachinePropertyGroupInstance(dataUpdateContext);
         // A returned group id of 0 is the only failure signal checked for the second call.
         if (ncMachinePropertyGroupId == 0)
            {
            throw new Exception("Unable to add new NC Machine");
            }

         // Mirrors the defaults just sent: name "Default", empty description, cost 0, empty
         // MTConnect address, efficiency 0, and a trailing 0 that the property-group reader also
         // passes.
         return new MiviNor.Data.NcMachine.NcMachine(ncMachineId, ncMachinePropertyGroupId, "Default", "", 0, "", 0, 0);
         }

      /// <summary>
      /// Fetches all machines and all machine data in two calls and pairs them by ObjectId. It
      /// returns the successfully read machines sorted by name.
      /// </summary>
      public IList<INcMachine> GetNcMachinesForCurrentUser()
         {
         var userMachines = this.ServiceClient.ListUserNcMachinesForCurrentUser(CurrentSettings);
         IList<INcMachine> ncMachinesList = new List<INcMachine>();

         // ToDictionary throws if two data entries share an ObjectId. This happens outside the
         // per-machine try, so such a duplicate fails the whole call.
         var ncMachinePropertyGroupInstDatas = this.ServiceClient.ListUserNcMachineDataForCurrentUser(this.CurrentSettings, 0L, 0).ToDictionary(p => p.ObjectId, p => p);
         foreach (var userMachine in userMachines)
            {
            // The empty catch means one unreadable machine is skipped while the rest are still
            // returned. Unreadable covers a missing data entry (KeyNotFoundException from the
            // indexer), a missing base group (ClientException) and duplicate property ids.
            try
               {
               var userNcMach = userMachine;
               var ncMachine = this.ReadNcMachine(userNcMach, ncMachinePropertyGroupInstDatas[userNcMach.ObjectId]);
               if (ncMachine != null)
                  {
                  ncMachinesList.Add(ncMachine);
                  }
               }
            catch (Exception)
               {
               }
            }

         // OrderBy uses the default, culture-sensitive string comparer and is stable, so machines
         // with equal names keep the service's order.
         return ncMachinesList.OrderBy(mach => mach.MachineInfo.Name).ToList();
         }

      /// <summary>
      /// When machineData is null, the data is fetched from the service by id; the clone path
      /// relies on this. Returns null if there is no data or no property groups. Otherwise builds
      /// the machine from the base group and attaches every spindle and turret group.
      /// </summary>
      private INcMachine ReadNcMachine(Int64 userMachineId, IUserNcMachineData machineData)
         {
         var machineInfo = machineData ?? this.ServiceClient.GetUserNcMachineData(this.CurrentSettings, userMachineId, 0L, 0);

         if (machineInfo == null)
            {
            return null;
            }

         // A machine without property-group data yields null rather than an exception, so callers
         // can drop it.
         if (!machineInfo.NcMachinePropertyGroupInstData.AnyOpt())
            {
            return null;
            }
         // The base group is the first group whose values all carry group id 1. All is true for an
         // empty list, so a group with no values also matches here.
         var ncBaseMachineInfo = machineInfo.NcMachinePropertyGroupInstData.FirstOrDefault(x => x.NcMachineGroupPropertyValues.All(pv => pv.NcMachinePropertyGroupId == this.BaseGroupId));
         if (ncBaseMachineInfo == null)
            {
            // This exception is caught per machine in GetNcMachinesForCurrentUser but reaches the
            // caller of CloneNcMachine.
            throw new ClientException($"No General (base) information sent by server for machine id - {userMachineId}");
            }

         var ncMachine = this.ReadNcMachineFromPropertyGroup(ncBaseMachineInfo, userMachineId);
         // Units come from the group instance, not from a property value. The update methods later
         // put machine.Units into their query context.
         ncMachine.Units = ncBaseMachineInfo.Units;
         // Every group whose values all avoid group id 1 is classified. Groups that are neither
         // spindle nor turret come back null and are dropped. A group mixing base and other ids
         // matches neither filter and is ignored.
         var ncSpindles =
             (from ncMachineGroup in machineInfo.NcMachinePropertyGroupInstData
              where ncMachineGroup.NcMachineGroupPropertyValues.All(pv => pv.NcMachinePropertyGroupId != this.BaseGroupId)
              select this.ReadNcSpindleOrNcTurretFromPropertyGroup(ncMachineGroup, ncMachine))
             .Where(spindle => spindle != null).ToList();

         if (ncSpindles.Any())
            {
            // ReSharper disable once PossibleNullReferenceException
            foreach (var spindle in ncSpindles)
               {
               if (spindle != null)
                  {
                  // Turrets arrive here too, because INcTurret is returned through the
                  // INcSpindle-typed classifier.
                  ncMachine.AddSpindle(spindle);
                  }
               }
            }

         // A null ImageId becomes 0. The IUserNcMachine overload replaces this value with the list
         // entry's ImageId.
         ncMachine.ImageId = machineInfo.ImageId.GetValueOrDefault();

         return ncMachine;
         }

      /// <summary>
      /// Used by the list path. Builds the machine from its data, then copies list-level metadata
      /// (image, lock, sharing, compatibility, ownership, creator and modifier) onto it. Returns
      /// null when the data yields no machine.
      /// </summary>
      private INcMachine ReadNcMachine(IUserNcMachine userMachine, IUserNcMachineData data)
         {
         var ncMachineObject = this.ReadNcMachine(userMachine.ObjectId, data);
         if (ncMachineObject == null)
            {
            return null;
            }
         ncMachineObject.ImageId = userMachine.ImageId.GetValueOrDefault();
         ncMachineObject.LockInfo = userMachine.LockInfo;
         ncMachineObject.IsShared = userMachine.IsShared;
         ncMachineObject.CompatibilityVersion = userMachine.CompatibilityVersion;
         ncMachineObject.IsOwnedByCurrentUser = userMachine.IsOwnedByCurrentUser;
         ncMachineObject.MachineInfo.CreatedBy = userMachine.CreatedBy;
         ncMachineObject.MachineInfo.LastModifiedBy = userMachine.ModifiedBy;
         return ncMachineObject;
         }

      /// <summary>
      /// Overwrites the base group with five values, including efficiency, which creation omits. It
      /// then stores the image id in a separate call, which is only made if the group update did
      /// not throw.
      /// </summary>
      public void UpdateNcMachine(INcMachine machine)
         {
         var ncMachineBaseProps = new List<IClientUserNcMachGroupPropertyValue>
            {
            new PropertyGroupValueServiceData{NcMachinePropertyGroupId=this.BaseGroupId,PropertyId=PropId.MachineFileName, StringValue=machine.MachineInfo.Name},
            new PropertyGroupValueServiceData{NcMachinePropertyGroupId=this.BaseGroupId,PropertyId=PropId.MachineDescription, StringValue=machine.MachineInfo.Description},
            new PropertyGroupValueServiceData{NcMachinePropertyGroupId=this.BaseGroupId,PropertyId=PropId.MachineCostPerHour, StringValue=machine.MachineInfo.CostPerHour.ToStringInvariant()},
            new PropertyGroupValueServiceData{NcMachinePropertyGroupId=this.BaseGroupId,PropertyId=PropId.MtconnectAddress, StringValue=machine.MachineInfo.MtConnectAddress},
            new PropertyGroupValueServiceData{NcMachinePropertyGroupId=this.BaseGroupId,PropertyId=PropId.MachineEfficiency, StringValue=machine.MachineInfo.Efficiency.ToStringInvariant()},
            };

         // The same pattern is used by the spindle and turret methods: current brands, the
         // machine's own units, LanguageId.English, false and SearchBasis.And.
         var queryContextFields = new MiviNor.DataContracts.QueryContextFields(
            this.CurrentSettings.CurrentQueryContext.Brands,
            machine.Units,
            LanguageId.English,
            false,
            SearchBasis.And);

         var ncMachineDataUpdateContext = new NcMachineDataUpdateContext
            {
            QueryContextFields = queryContextFields,
            UserNcMachineId = machine.Id,
            UserNcMachinePropertyGroupInstId = machine.MachineInfo.Id,
            GroupPropertyValues = ncMachineBaseProps
            };

         this.ServiceClient.UpdateUserNcMachinePropertyGroupInstance(ncMachineDataUpdateContext);

         this.ServiceClient.UpdateUserNcMachineImageId(this.CurrentSettings, machine.Id, machine.ImageId);
         }

      /// <summary>
      /// Returns the service result unchanged and leaves local objects alone, unlike
      /// DeleteNcSpindle, which also edits the machine's list.
      /// </summary>
      public ICollaborationServiceResult DeleteNcMachine(INcMachine machine)
         {
         return this.ServiceClient.DeleteUserNcMachineForCurrentUser(this.CurrentSettings, machine.Id);
         }

      #endregion NcMachine

      #region NcSpindle

      /// <summary>
      /// Adds a spindle group with default values to an existing machine. The returned group id
      /// becomes the spindle's Id, which UpdateNcSpindle and DeleteNcSpindle later send back.
      /// </summary>
      public INcSpindle AddNcSpindle(INcMachine machine)
         {
         var ncSpindleProps = new List<IClientUserNcMachGroupPropertyValue>
            {
            new PropertyGroupValueServiceData
            {
            // Every value is tagged with the spindle group id. Speed defaults to int 0 and power
            // and torque to decimal 0m, matching the types the spindle reader produces.
            NcMachinePropertyGroupId=this.SpindleGroupId,
            PropertyId=PropId.SpindleName,
            StringValue="Default"
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.SpindleGroupId,
            PropertyId=PropId.SpindleMaxSpeed,
            StringValue=0.ToStringInvariant()
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.SpindleGroupId,
            PropertyId=PropId.SpindleMaxPower,
            StringValue=0m.ToStringInvariant()
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.SpindleGroupId,
            PropertyId=PropId.SpindleMaxTorque,
            StringValue=0m.ToStringInvariant()
            },
            };

         var queryContextFields = new MiviNor.DataContracts.QueryContextFields(
            this.CurrentSettings.CurrentQueryContext.Brands,
            machine.Units,
            LanguageId.English,
            false,
            SearchBasis.And);

         // No group instance id is set, which makes this an add of a new instance rather than an
         // update.
         var ncSpindleDataUpdateContext = new NcMachineDataUpdateContext
            {
            QueryContextFields = queryContextFields,
            UserNcMachineId = machine.Id,
            GroupPropertyValues = ncSpindleProps
            };

         var spindlePropertyGroupId = this.ServiceClient.AddUserNcMachinePropertyGroupInstance(ncSpindleDataUpdateContext);

         // The local spindle repeats the defaults just sent and is added straight to
         // machine.Spindles, whereas reading uses AddSpindle.
         INcSpindle newNcSpindle = new MiviNor.Data.NcMachine.NcSpindle(machine, spindlePropertyGroupId, "Default", 0, 0, 0);
         machine.Spindles.Add(newNcSpindle);
         return newNcSpindle;
         }

      /// <summary>
      /// Overwrites the spindle's group instance, found by spindle.Id, under the owning machine's
      /// id and units. The local object is not changed.
      /// </summary>
      public void UpdateNcSpindle(INcSpindle spindle)
         {
         var ncSpindleProps = new List<IClientUserNcMachGroupPropertyValue>
            {
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.SpindleGroupId,
            PropertyId=PropId.SpindleName,
            StringValue=spindle.Name
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.SpindleGroupId,
            PropertyId=PropId.SpindleMaxSpeed,
            StringValue=spindle.MaxSpeed.ToStringInvariant()
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.SpindleGroupId,
            PropertyId=PropId.SpindleMaxPower,
            StringValue=spindle.MaxPower.ToStringInvariant()
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.SpindleGroupId,
            PropertyId=PropId.SpindleMaxTorque,
            StringValue=spindle.MaxTorque.ToStringInvariant()
            },
            };

         var queryContextFields = new MiviNor.DataContracts.QueryContextFields(
            this.CurrentSettings.CurrentQueryContext.Brands,
            spindle.Machine.Units,
            LanguageId.English,
            false,
            SearchBasis.And);

         var ncSpindleDataUpdateContext = new NcMachineDataUpdateContext
            {
            QueryContextFields = queryContextFields,
            UserNcMachineId = spindle.Machine.Id,
            UserNcMachinePropertyGroupInstId = spindle.Id,
            GroupPropertyValues = ncSpindleProps
            };

         this.ServiceClient.UpdateUserNcMachinePropertyGroupInstance(ncSpindleDataUpdateContext);
         }

      /// <summary>
      /// Deletes on the service first and removes locally second, so if the service call throws,
      /// the spindle stays in the machine's list. Turrets are deleted through this method as well.
      /// </summary>
      public void DeleteNcSpindle(INcSpindle spindle)
         {
         this.ServiceClient.DeleteUserNcMachinePropGroupInst(this.CurrentSettings, spindle.Machine.Id, spindle.Id);
         spindle.Machine.Spindles.Remove(spindle);
         }

      #endregion NcSpindle

      #region NcTurret

      /// <summary>
      /// Adds a turret group with six default values. The turret is stored in machine.Spindles, so
      /// spindles and turrets share one list.
      /// </summary>
      public INcTurret AddNcTurret(INcMachine machine)
         {
         var ncTurretProps = new List<IClientUserNcMachGroupPropertyValue>
            {
            new PropertyGroupValueServiceData
            {
            // Power and torque defaults are formatted from int 0 here and from 0m for spindles;
            // both give the text "0". Tool capacity starts at 1, the same fallback the turret
            // reader uses.
            NcMachinePropertyGroupId=this.TurretGroupId,
            PropertyId=PropId.TurretName,
            StringValue="Default"
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.TurretGroupId,
            PropertyId=PropId.TurretMaxSpeed,
            StringValue=0.ToStringInvariant()
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.TurretGroupId,
            PropertyId=PropId.TurretMaxPower,
            StringValue=0.ToStringInvariant()
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.TurretGroupId,
            PropertyId=PropId.TurretMaxTorque,
            StringValue=0.ToStringInvariant()
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.TurretGroupId,
            PropertyId=PropId.TurretMaxToolCapacity,
            StringValue=1.ToStringInvariant()
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.TurretGroupId,
            PropertyId=PropId.TurretConnections,
            StringValue=""
            },
            };

         var queryContextFields = new MiviNor.DataContracts.QueryContextFields(
            this.CurrentSettings.CurrentQueryContext.Brands,
            machine.Units,
            LanguageId.English,
            false,
            SearchBasis.And);

         var ncTurretDataUpdateContext = new NcMachineDataUpdateContext
            {
            QueryContextFields = queryContextFields,
            UserNcMachineId = machine.Id,
            GroupPropertyValues = ncTurretProps
            };

         var turretPropertyGroupId = this.ServiceClient.AddUserNcMachinePropertyGroupInstance(ncTurretDataUpdateContext);

         // Mirrors the defaults sent: name "Default", speed, power and torque 0, tool capacity 1,
         // and empty connections.
         INcTurret newNcTurret = new MiviNor.Data.NcMachine.NcTurret(machine, turretPropertyGroupId, "Default", 0, 0, 0, 1, "");
         machine.Spindles.Add(newNcTurret);
         return newNcTurret;
         }

      /// <summary>
      /// Sends all six turret values, with Connections passed as its raw string, to overwrite the
      /// group instance found by turret.Id.
      /// </summary>
      public void UpdateNcTurret(INcTurret turret)
         {
         var ncTurretProps = new List<IClientUserNcMachGroupPropertyValue>
            {
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.TurretGroupId,
            PropertyId=PropId.TurretName,
            StringValue=turret.Name
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.TurretGroupId,
            PropertyId=PropId.TurretMaxSpeed,
            StringValue=turret.MaxSpeed.ToStringInvariant()
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.TurretGroupId,
            PropertyId=PropId.TurretMaxPower,
            StringValue=turret.MaxPower.ToStringInvariant()
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.TurretGroupId,
            PropertyId=PropId.TurretMaxTorque,
            StringValue=turret.MaxTorque.ToStringInvariant()
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.TurretGroupId,
            PropertyId=PropId.TurretMaxToolCapacity,
            StringValue=turret.MaxToolCapacity.ToStringInvariant()
            },
            new PropertyGroupValueServiceData
            {
            NcMachinePropertyGroupId=this.TurretGroupId,
            PropertyId=PropId.TurretConnections,
            StringValue=turret.Connections
            },
            };

         var queryContextFields = new MiviNor.DataContracts.QueryContextFields(
            this.CurrentSettings.CurrentQueryContext.Brands,
            turret.Machine.Units,
            LanguageId.English,
            false,
            SearchBasis.And);

         var ncTurretDataUpdateContext = new NcMachineDataUpdateContext
            {
            QueryContextFields = queryContextFields,
            UserNcMachineId = turret.Machine.Id,
            UserNcMachinePropertyGroupInstId = turret.Id,
            GroupPropertyValues = ncTurretProps
            };

         this.ServiceClient.UpdateUserNcMachinePropertyGroupInstance(ncTurretDataUpdateContext);
         }

      /// <summary>
      /// An INcTurret can be passed as an INcSpindle, and deletion only needs the machine id and
      /// group id, so the spindle path serves both.
      /// </summary>
      public void DeleteNcTurret(INcTurret turret)
         {
         this.DeleteNcSpindle(turret);
         }

      #endregion NcTurret

      #region Clone

      /// <summary>
      /// Null input returns null without a service call. Otherwise the service copies the machine
      /// and returns the new id, which is read back through the data-fetching overload. List-level
      /// fields such as lock info, sharing and ownership are therefore not filled on the clone.
      /// </summary>
      public INcMachine CloneNcMachine(INcMachine machine)
         {
         if (machine != null)
            {
            var cloneMachNewId = this.ServiceClient.CloneUserNcMachineInst(this.CurrentSettings, machine.Id, 0L);
            return this.ReadNcMachine(cloneMachNewId, null);
            }
         return null;
         }

      #endregion Clone

      #region Job Machine Linking

      /// <summary>
      /// A null job or job.Info makes this a no-op. A null machine sends id 0 in place of a machine
      /// id.
      /// </summary>
      public void AssociateNcMachineToJob(INcMachine machine, IJob job)
         {
         if (job == null || job.Info == null)
            {
            return;
            }
         var machId = 0L;
         if (machine != null)
            {
            machId = machine.Id;
            }
         this.ServiceClient.LinkUserNcMachineToJobForCurrentUser(this.CurrentSettings, machId, job.Info.Id);
         }

      /// <summary>
      /// Unlinks by job id alone and ignores a null job or null job.Info.
      /// </summary>
      public void DisassociateNcMachineFromJob(IJob job)
         {
         if (job == null || job.Info == null)
            {
            return;
            }
         this.ServiceClient.UnLinkUserNcMachineFromJobForCurrentUser(this.CurrentSettings, job.Info.Id);
         }

      /// <summary>
      /// Temp jobs return 0 without a service call. Any other job is looked up by job.Info.Id.
      /// </summary>
      public long GetNcMachineAssociatedWithJob(IJob job)
         {
         // A temp job is never linked to a machine on the service
         var tempJob = job as ITempJob;
         if (tempJob != null)
            {
            return 0;
            }
         // Query machine associated with job from service
         return this.ServiceClient.FindUserNcMachineIdLinkToJobId(this.CurrentSettings, job.Info.Id);
         }

      /// <summary>
      /// Copies the service sequence into a list; when it is empty, a new empty list is returned.
      /// </summary>
      public IList<long> GetJobIdsAssociatedWithMachine(INcMachine machine)
         {
         var jobIds = this.ServiceClient.ListJobIdsLinkToUserNcMachineId(this.CurrentSettings, machine.Id).ToList();
         if (!jobIds.Any())
            {
            return new List<long>();
            }
         return jobIds;
         }

      #endregion Job Machine Linking

      /// <summary>
      /// Passes the machine id, recipients and notes to the service and returns its results
      /// unchanged.
      /// </summary>
      public IList<ISendUserNcMachineResult> SendNcMachineToUsers(INcMachine machine, IList<string> emailAddressesList, string notes)
         {
         return this.ServiceClient.SendUserNcMachine(this.CurrentSettings, machine.Id, emailAddressesList, notes);
         }

      /// <summary>
      /// Passes the assembly ids together with the job, machine, machine component and efficiency
      /// to the service in one call.
      /// </summary>
      public void LinkToolAssembliesToNcMachine(IList<long> assemblyIds, long jobId, long machineId, long machineComponentId, decimal efficiency)
         {
         this.ServiceClient.LinkToolAssembliesToNcMachParameters(this.CurrentSettings, assemblyIds, jobId, machineId, machineComponentId, efficiency);
         }

      /// <summary>
      /// Unlinks by assembly ids only; no machine or job is named.
      /// </summary>
      public void UnlinkToolAssembliesFromNcMachine(IList<long> assemblyIds)
         {
         this.ServiceClient.UnLinkToolAssembliesFromNcMachParameters(this.CurrentSettings, assemblyIds);
         }

      #region Helpers

      /// <summary>
      /// Returns null for a group with no values. A missing string property becomes an empty
      /// string, and a missing numeric property becomes 0.
      /// </summary>
      private INcMachine ReadNcMachineFromPropertyGroup(IUserNcMachPropGroupInstData propGroup, long ncMachineId)
         {
         if (propGroup.NcMachineGroupPropertyValues.Count == 0)
            {
            return null;
            }

         var fileNameProperty = propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.MachineFileName);
         var fileName = fileNameProperty != null ? fileNameProperty.StringValue : string.Empty;

         var descriptionProperty = propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.MachineDescription);
         var description = descriptionProperty != null ? descriptionProperty.StringValue : string.Empty;

         var mtconnectAddressProperty = propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.MtconnectAddress);
         var mtconnectAddress = mtconnectAddressProperty != null ? mtconnectAddressProperty.StringValue : string.Empty;

         // First() is safe because of the count check above. The first value's ObjectId is taken
         // as the base group's instance id.
         var ncMachineBaseId = propGroup.NcMachineGroupPropertyValues.First().ObjectId;

         // The int cast truncates toward zero, so a fractional cost per hour loses its fraction.
         // Efficiency keeps NumericValue as it is.
         var costPerHour = (int)(propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.MachineCostPerHour)?.NumericValue ?? 0);
         var efficiency = propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.MachineEfficiency)?.NumericValue ?? 0;
         INcMachine ncMachine = new MiviNor.Data.NcMachine.NcMachine(ncMachineId, ncMachineBaseId, fileName, description, costPerHour, mtconnectAddress, efficiency, 0);

         // ToDictionary throws on duplicate property ids within one group. In the list path, that
         // exception drops the machine.
         ncMachine.MachineInfo.Properties = propGroup.NcMachineGroupPropertyValues.ToDictionary(p => p.PropertyId, p => (IObjectPropertyValue)p);

         return ncMachine;
         }

      /// <summary>
      /// SpindleName is checked before TurretName, so a group carrying both is read as a spindle. A
      /// group with neither yields null and is discarded by ReadNcMachine.
      /// </summary>
      private INcSpindle ReadNcSpindleOrNcTurretFromPropertyGroup(IUserNcMachPropGroupInstData propertyGroup, INcMachine machine)
         {
         if (propertyGroup.NcMachineGroupPropertyValues.Any(property => (int)property.PropertyId == (int)PropId.SpindleName))
            {
            return this.ReadNcSpindleFromPropertyGroup(propertyGroup, machine);
            }

         if (propertyGroup.NcMachineGroupPropertyValues.Any(property => (int)property.PropertyId == (int)PropId.TurretName))
            {
            return this.ReadNcTurretFromPropertyGroup(propertyGroup, machine);
            }

         return null;
         }

      /// <summary>
      /// Missing or null numeric values default to 0. Speed is cast to int, which truncates any
      /// fraction, while power and torque keep NumericValue as decimal.
      /// </summary>
      private INcSpindle ReadNcSpindleFromPropertyGroup(IUserNcMachPropGroupInstData propGroup, INcMachine machine)
         {
         if (propGroup.NcMachineGroupPropertyValues.Count == 0)
            {
            return null;
            }
         var ncSpindleId = propGroup.NcMachineGroupPropertyValues.First().ObjectId;

         var nameProperty = propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.SpindleName);
         var name = nameProperty != null ? nameProperty.StringValue : string.Empty;

         int maxSpeed = 0;
         var maxSpeedProperties = propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.SpindleMaxSpeed);
         if (maxSpeedProperties != null)
            {
            maxSpeed = (int)(maxSpeedProperties.NumericValue ?? 0);
            }

         decimal maxPower = 0;
         var maxPowerProperties = propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.SpindleMaxPower);
         if (maxPowerProperties != null)
            {
            maxPower = maxPowerProperties.NumericValue ?? 0;
            }

         decimal maxTorque = 0;
         var maxTorqueProperties = propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.SpindleMaxTorque);
         if (maxTorqueProperties != null)
            {
            maxTorque = maxTorqueProperties.NumericValue ?? 0;
            }

         INcSpindle ncSpindle = new MiviNor.Data.NcMachine.NcSpindle(machine, ncSpindleId, name, maxSpeed, maxPower, maxTorque);

         ncSpindle.Properties = propGroup.NcMachineGroupPropertyValues.ToDictionary(p => p.PropertyId, p => (IObjectPropertyValue)p);

         return ncSpindle;
         }

      /// <summary>
      /// Follows the same reading rules as the spindle reader, plus tool capacity and connections.
      /// </summary>
      private INcTurret ReadNcTurretFromPropertyGroup(IUserNcMachPropGroupInstData propGroup, INcMachine machine)
         {
         if (propGroup.NcMachineGroupPropertyValues.Count == 0)
            {
            return null;
            }
         var ncTurretId = propGroup.NcMachineGroupPropertyValues.First().ObjectId;

         var nameProperty = propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.TurretName);
         var name = nameProperty != null ? nameProperty.StringValue : string.Empty;

         int maxSpeed = 0;
         var maxSpeedProperties = propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.TurretMaxSpeed);
         if (maxSpeedProperties != null)
            {
            maxSpeed = (int)(maxSpeedProperties.NumericValue ?? 0);
            }

         decimal maxPower = 0;
         var maxPowerProperties = propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.TurretMaxPower);
         if (maxPowerProperties != null)
            {
            maxPower = maxPowerProperties.NumericValue ?? 0;
            }

         decimal maxTorque = 0;
         var maxTorqueProperties = propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.TurretMaxTorque);
         if (maxTorqueProperties != null)
            {
            maxTorque = maxTorqueProperties.NumericValue ?? 0;
            }

         // Capacity falls back to 1 both when the property is absent and when its NumericValue is
         // null.
         int maxToolCapacityProperties = 1;
         var tollCapacityProperties = propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.TurretMaxToolCapacity);
         if (tollCapacityProperties != null)
            {
            maxToolCapacityProperties = (int)(tollCapacityProperties.NumericValue ?? 1);
            }

         // Connections stays null when the property is absent. Name becomes an empty string in the
         // same case, and AddNcTurret starts connections at "".
         string connectionProperties = null;
         var connectionsProperties = propGroup.NcMachineGroupPropertyValues.FirstOrDefault(
             property => (int)property.PropertyId == (int)PropId.TurretConnections);
         if (connectionsProperties != null)
            {
            connectionProperties = connectionsProperties.StringValue;
            }
         INcTurret turret = new MiviNor.Data.NcMachine.NcTurret(machine, ncTurretId, name, maxSpeed, maxPower, maxTorque, maxToolCapacityProperties, connectionProperties);

         turret.Properties = propGroup.NcMachineGroupPropertyValues.ToDictionary(p => p.PropertyId, p => (IObjectPropertyValue)p);

         return turret;
         }

      #endregion Helpers

      /// <summary>
      /// Returns the service's saved machine info for the given tool assembly id unchanged.
      /// </summary>
      public IFeedAndSpeedCalculationUserNcMachineInfo GetSavedMachineInfoForToolAssembly(long toolAssemblyId)
         {
         return this.ServiceClient.GetSavedUserNcMachineInfoGivenToolAssembly(this.CurrentSettings, toolAssemblyId);
         }
      }
   }
