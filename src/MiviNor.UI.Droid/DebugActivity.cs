/*
 * Debug screen for watching memory. A one-second timer refreshes a text view with native and
 * managed memory figures. Four buttons force a generation-0 or a full garbage collection, inflate
 * a batch of item views, or resolve and start a workflow stub from a new container. OnCreate wires
 * the buttons and the timer, then fills a Cache on a background task so that allocation shows up
 * in the readings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Stubs;
using MiviNor.UI.Droid.Infrastructure;

namespace MiviNor.UI.Droid
{
    public class DebugActivity : BaseActivity, View.IOnClickListener
    {
        private Debug.MemoryInfo _memoryInfo = new Debug.MemoryInfo();
        private Cache _cache;
        private System.Timers.Timer _timer;
        private TextView _testMemoryUsage;
        private TinyIoC.IIocContainer _ioc;

        List<object> _objects2 = new List<object>();

        protected DebugActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public DebugActivity()
        {
        }

        protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
            SetContentView(Resource.Layout.DebugView);

            FindViewById<Button>(Resource.Id.memoryTest3).SetOnClickListener(this);
            FindViewById<Button>(Resource.Id.memoryTest).SetOnClickListener(this);
            FindViewById<Button>(Resource.Id.garbageCollectorMinor).SetOnClickListener(this);
            FindViewById<Button>(Resource.Id.garbageCollectorMajor).SetOnClickListener(this);

            // The Elapsed handler runs on a thread-pool thread, so OnTimeEvent passes the view
            // update to the UI thread.
            _timer = new System.Timers.Timer(1000);
            _timer.Elapsed += OnTimeEvent;
            _timer.Enabled = true;
            _timer.Start();

            _cache = new Cache();

            // Filling runs off the UI thread, and the Cache instance is held in a field so its
            // 50,000 entries stay reachable.
            Task.Factory.StartNew(() =>
            {
                _cache.CreateCache();
            });

        }

        private void OnTimeEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            RunOnUiThread(Action);
        }

        /// <summary>
        /// Writes four space-separated numbers: total PSS, private dirty and shared dirty from
        /// Android's Debug.MemoryInfo, then managed heap bytes from GC.GetTotalMemory without
        /// forcing a collection first.
        /// </summary>
        private void Action()
        {
            Debug.GetMemoryInfo(_memoryInfo);
            TestMemoryUsage.Text = _memoryInfo.TotalPss.ToString(CultureInfo.InvariantCulture) + " " + _memoryInfo.TotalPrivateDirty.ToString(CultureInfo.InvariantCulture) +
                                   " " + _memoryInfo.TotalSharedDirty.ToString(CultureInfo.InvariantCulture) + " " +
                                   GC.GetTotalMemory(false);
        }

        /// <summary>
        /// Looked up on first use and then cached, so timer ticks after the first skip
        /// FindViewById.
        /// </summary>
        public TextView TestMemoryUsage => _testMemoryUsage ?? (_testMemoryUsage = FindViewById<TextView>(Resource.Id.testMemoryUsage));

        #region IOnClickListener Members

        /// <summary>
        /// Dispatches on the clicked view's ID, and a view with any other ID is ignored.
        /// </summary>
        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.memoryTest3:
                {
                    MemoryTest3();
                    break;
                }
                case Resource.Id.memoryTest:
                {
                    MemoryTest();
                    break;
                }
                case Resource.Id.garbageCollectorMinor:
                {
                    GarbageCollectorMinor();
                    break;
                }
                case Resource.Id.garbageCollectorMajor:
                {
                    GarbageCollectorMajor();
                    break;
                }
            }
        }

        #endregion

        private void GarbageCollectorMinor()
        {
            // Collects generation 0 only.
            GC.Collect(0);
        }

        /// <summary>
        /// The second Collect, after finalizers have run, reclaims objects that stayed alive only
        /// until their finalizer completed.
        /// </summary>
        private void GarbageCollectorMajor()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        private void MemoryTest3()
        {
            _ioc = _ioc ?? (_ioc = Setup.CreateContainer());

            var workflow = Setup.CreateContainer().Resolve<WorkflowAggregatorStub>();
            workflow.Start();
        }  

        #region Makes minor GC
        public void CreateSomeObjectsToCauseMinorGC()
        {
            // Clearing first drops the references to the previous batch, so repeated clicks turn
            // the old 60 views into garbage instead of piling them up.
            _objects2.Clear();
            for (int i = 0; i < 60; i++)
            {
                var viewTest2 = LayoutInflater.FromContext(BaseContext).Inflate(Resource.Layout.DebugItemView, null);
                _objects2.Add(viewTest2);

                var numericOperation = viewTest2.FindViewById<Spinner>(Resource.Id.spinnerNumericOperation);

                // Removing before adding keeps the handler subscribed only once per spinner.
                numericOperation.ItemSelected -= OnNumericOperationChanged;
                numericOperation.ItemSelected += OnNumericOperationChanged;
            }
        }

        private void OnNumericDropDownClosed2(object sender, EventArgs e)
        {
            
        }

        private void OnNumericDropDownClosed1(object sender, EventArgs e)
        {
            
        }

        private void OnNumericOperationChanged(object sender, AdapterView.ItemSelectedEventArgs e)
        {
        
        }

        private void OnComboboxDropDownClosed(object sender, EventArgs e)
        {
          
        }
        #endregion

        private class Tst1
        {
            public string Value { get; set;}
        }

        private void MemoryTest()
        {
            CreateSomeObjectsToCauseMinorGC();
        }

        private void MemoryTest2()
        {
        }
    }
}
