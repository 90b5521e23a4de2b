/*
 * Caches, per brand, the set of object ids that the tool-selection service reports as new. The
 * constructor starts a background task that clears the map and loads the current brand. Each IsNew
 * call first blocks on that task. A brand not yet in the map is loaded on demand. A failed service
 * call yields an empty state, so lookups for that brand answer false.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Enum;

namespace MiviNor.API
{
   internal class NewToolNodeCache
   {
      private readonly IToolSelectionClient _client;
      private readonly IApplicationSettings _applicationSettings;
      /// <summary>
      /// A concurrent map, because the init task and IsNew callers can touch it at the same time.
      /// </summary>
      private readonly ConcurrentDictionary<Brand, NodeState> _newNodes = new ConcurrentDictionary<Brand, NodeState>(); 
      private Task _initTask;

      public NewToolNodeCache(IToolSelectionClient client, IApplicationSettings applicationSettings)
      {
         _applicationSettings = applicationSettings;
         _client = client;

         AsyncInitialize();
      }

      public bool IsNew(Brand brand, long objectId)
      {
         // _initTask is set in the constructor, so it is never null here.
         _initTask.Wait(); //wait for async initialization to finish

         NodeState state;
         // IsStale is always false, so once a brand is stored, its cached ids are used without
         // reloading.
         if (_newNodes.TryGetValue(brand, out state) && !state.IsStale)
         {
            return state.Values.Contains(objectId);
         }
         else
         {
            // The missing brand is added through AddValueFactory, then the stored state is read
            // back to test the id.
            _newNodes.AddOrUpdate(brand, AddValueFactory, UpdateValueFactory);
            return (_newNodes.TryGetValue(brand, out state) && state.Values.Contains(objectId));
         }
      }

      private void AsyncInitialize()
      {
         _initTask = Task.Factory.StartNew(() => 
         {
            try
            {
               _newNodes.Clear();
               _newNodes.AddOrUpdate(_applicationSettings.CurrentBrand, AddValueFactory, UpdateValueFactory);
            }
            catch(AggregateException)
            {
            }
         });
      }

      private NodeState AddValueFactory(Brand brand) { return LoadNodeState(brand, null); }

      private NodeState UpdateValueFactory(Brand brand, NodeState state)
      {
         // Passes the stored LastModifiedUtc. After a failed load, that value is MaxValue (from
         // the parameterless NodeState).
         return LoadNodeState(brand, state.LastModifiedUtc) ?? state;
      }

      private NodeState LoadNodeState(Brand brand, DateTime? lastModifiedUtc)
      {
         // lastModifiedUtc goes by ref and expiresUtc comes back out, so the service can hand
         // back new LastModifiedUtc and ExpiresUtc values with the ids.
         DateTime? expiresUtc = default(DateTime?);
         try
         {
            var result = _client.GetNewToolObjectIds(_applicationSettings, brand, ref lastModifiedUtc, out expiresUtc);

            return new NodeState(result.DenullOpt(), lastModifiedUtc, expiresUtc);
         }
         catch (Exception)
         {
         }

         // Reached only when the service call throws.
         return new NodeState();
      }

      internal class NodeState
      {
         public HashSet<long> Values { get; private set; }

         public DateTime ExpiresUtc { get; private set; }

         public DateTime LastModifiedUtc { get; set; }

         public bool IsStale => false;

         public NodeState(IEnumerable<long> objectIds, DateTime? lastModifiedDateTime, DateTime? expiresUtc)
         {
            Values = new HashSet<long>(objectIds);
            // No expiry becomes MaxValue; no last-modified date becomes MinValue.
            ExpiresUtc = expiresUtc ?? DateTime.MaxValue;
            LastModifiedUtc = lastModifiedDateTime ?? DateTime.MinValue;
         }

         public NodeState()
         {
            Values = new HashSet<long>();
            // ExpiresUtc keeps default(DateTime), which is DateTime.MinValue.
            LastModifiedUtc = DateTime.MaxValue;
         }
      }
   }
}
