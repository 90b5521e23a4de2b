// Stands in for MvvmCross (MvvmCross 6) Android binding targets and builder
// (MvvmCross.Platforms.Android.Binding, MvvmCross.Platforms.Android.Binding.Target) on top of the
// Android stand-in: "Visible" (bool -> Visible/Gone), "Click" (an ICommand run on click when
// CanExecute, the view enabled as CanExecute says), TextView "Text" (two-way on EditText, through the
// text-changed events), CompoundButton "Checked", SeekBar "Progress" and MvxSpinner "SelectedItem"
// (two-way through their change events); default target names per view type; the UI-thread
// dispatcher; and the resolution of view tags in layouts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.WeakSubscription;

namespace MvvmCross.Platforms.Android.Binding
{
    public static class MvxAndroidBindingBuilder
    {
        static readonly object _lock = new object();
        static bool _registered;
        static readonly List<Assembly> _viewAssemblies = new List<Assembly> { typeof(View).Assembly, typeof(MvxListView).Assembly };
        static readonly Dictionary<string, Type> _viewTypes = new Dictionary<string, Type>();

        /// <summary>Registers the Android dispatcher, target bindings and default names once.</summary>
        public static void EnsureRegistered()
        {
            lock (_lock)
            {
                if (_registered) return;
                _registered = true;
            }
            Mvx.IoCProvider.RegisterSingleton<IMvxMainThreadDispatcher>(new MvxAndroidMainThreadDispatcher());
            FillTargetFactories(MvxBindingServices.TargetFactories);
            var names = MvxBindingServices.DefaultNames;
            names.AddOrOverwrite(typeof(TextView), "Text");
            names.AddOrOverwrite(typeof(Button), "Click");
            names.AddOrOverwrite(typeof(CompoundButton), "Checked");
            names.AddOrOverwrite(typeof(SeekBar), "Progress");
            names.AddOrOverwrite(typeof(MvxListView), "ItemsSource");
            names.AddOrOverwrite(typeof(MvxGridView), "ItemsSource");
        }

        public static void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // Only these six target factories are registered here, while MvvmCross also registers
            // other View targets such as "Hidden" and "LongClick", which this method does not
            // register.
            registry.RegisterCustomBindingFactory<View>("Visible", view => new MvxViewVisibleBinding(view));
            registry.RegisterCustomBindingFactory<View>("Click", view => new MvxViewClickBinding(view));
            registry.RegisterCustomBindingFactory<TextView>("Text", view => new MvxTextViewTextTargetBinding(view));
            registry.RegisterCustomBindingFactory<CompoundButton>("Checked", view => new MvxCompoundButtonCheckedTargetBinding(view));
            registry.RegisterCustomBindingFactory<SeekBar>("Progress", view => new MvxSeekBarProgressTargetBinding(view));
            registry.RegisterCustomBindingFactory<MvxSpinner>("SelectedItem", view => new MvxSpinnerSelectedItemBinding(view));
        }

        /// <summary>Assemblies searched for view tags written without namespace.</summary>
        public static void AddViewAssemblies(IEnumerable<Assembly> assemblies)
        {
            lock (_lock)
            {
                foreach (var a in assemblies.Where(a => a != null && !_viewAssemblies.Contains(a))) _viewAssemblies.Add(a);
                _viewTypes.Clear();
            }
        }

        /// <summary>The view type of a layout tag: Android.Widget/Views/Webkit names, "Mvx.X" for the
        /// MvvmCross views, a full type name, or a bare class name from the view assemblies; else null.</summary>
        public static Type ResolveViewType(string name)
        {
            lock (_lock)
            {
                if (_viewTypes.TryGetValue(name, out var found)) return found;
                var full = name.StartsWith("Mvx.") ? typeof(MvxListView).Namespace + "." + name.Substring(4) : name;
                Type type = null;
                if (!full.Contains("."))
                    type = new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(p => typeof(View).Assembly.GetType(p + full)).FirstOrDefault(t => t != null);
                foreach (var asm in _viewAssemblies)
                {
                    if (type != null) break;
                    Type[] types;
                    try { types = asm.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    type = types.FirstOrDefault(t => (t.FullName == full || (!full.Contains(".") && t.Name == full)) && typeof(View).IsAssignableFrom(t));
                }
                return _viewTypes[name] = type;
            }
        }
    }

    /// <summary>Runs UI work on the stand-in device's UI thread (at once when already on it).</summary>
    public class MvxAndroidMainThreadDispatcher : IMvxMainThreadDispatcher
    {
        public bool IsOnMainThread => StandInDevice.IsUiThread;

        public bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            void Run()
            {
                try { action(); }
                catch (Exception ex) when (maskExceptions) { MvxBindingLog.Error("Exception masked on UI thread: {0}", ex); }
            }
            if (IsOnMainThread) Run();
            else StandInDevice.Post(Run);
            return true;
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.Target
{
    public abstract class MvxAndroidTargetBinding : MvxConvertingTargetBinding
    {
        protected MvxAndroidTargetBinding(object target) : base(target) { }
    }

    public class MvxViewVisibleBinding : MvxAndroidTargetBinding
    {
        public MvxViewVisibleBinding(View view) : base(view) { }
        public override Type TargetType => typeof(bool);
        protected override void SetValueImpl(object target, object value) => ((View)target).Visibility = (bool)value ? ViewStates.Visible : ViewStates.Gone;
    }

    public class MvxViewClickBinding : MvxAndroidTargetBinding
    {
        readonly EventHandler _clickHandler;
        readonly EventHandler<EventArgs> _canExecuteHandler;
        IDisposable _clickSubscription;
        IDisposable _canExecuteSubscription;
        ICommand _command;

        public MvxViewClickBinding(View view) : base(view)
        {
            _clickHandler = OnClick;
            _canExecuteHandler = (s, e) => MvxBindingServices.Dispatcher.RequestMainThreadAction(RefreshEnabledState);
            _clickSubscription = view.WeakSubscribe("Click", _clickHandler);
        }

        public override Type TargetType => typeof(ICommand);

        void OnClick(object sender, EventArgs e)
        {
            if (_command != null && _command.CanExecute(null)) _command.Execute(null);
        }

        protected override void SetValueImpl(object target, object value)
        {
            _canExecuteSubscription?.Dispose();
            _canExecuteSubscription = null;
            _command = value as ICommand;
            if (_command != null) _canExecuteSubscription = _command.WeakSubscribe(_canExecuteHandler);
            RefreshEnabledState();
        }

        void RefreshEnabledState()
        {
            if (Target is View view) view.Enabled = _command != null && _command.CanExecute(null);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                _clickSubscription?.Dispose();
                _canExecuteSubscription?.Dispose();
                _clickSubscription = _canExecuteSubscription = null;
            }
            base.Dispose(isDisposing);
        }
    }

    /// <summary>Base of the two-way view bindings: subscribes the view's change event on request.</summary>
    public abstract class MvxEventTargetBinding<TView> : MvxAndroidTargetBinding where TView : View
    {
        readonly string _eventName;
        readonly EventHandler _handler;
        IDisposable _subscription;

        protected MvxEventTargetBinding(TView view, string eventName) : base(view)
        {
            _eventName = eventName;
            _handler = (s, e) => { if (Target is TView v) OnViewChanged(v, e); };
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected abstract void OnViewChanged(TView view, EventArgs e);

        public override void SubscribeToEvents()
        {
            if (_subscription == null && Target is TView view) _subscription = view.WeakSubscribe(_eventName, _handler);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing) { _subscription?.Dispose(); _subscription = null; }
            base.Dispose(isDisposing);
        }
    }

    public class MvxTextViewTextTargetBinding : MvxEventTargetBinding<TextView>
    {
        readonly bool _editable;
        public MvxTextViewTextTargetBinding(TextView view) : base(view, nameof(TextView.AfterTextChanged)) { _editable = view is EditText; }
        public override Type TargetType => typeof(string);
        public override MvxBindingMode DefaultMode => _editable ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            var view = (TextView)target;
            if (view.Text != ((string)value ?? "")) view.Text = (string)value;
        }

        protected override void OnViewChanged(TextView view, EventArgs e) => FireValueChanged(view.Text);
    }

    public class MvxCompoundButtonCheckedTargetBinding : MvxEventTargetBinding<CompoundButton>
    {
        public MvxCompoundButtonCheckedTargetBinding(CompoundButton view) : base(view, nameof(CompoundButton.CheckedChange)) { }
        public override Type TargetType => typeof(bool);
        protected override void SetValueImpl(object target, object value) => ((CompoundButton)target).Checked = (bool)value;
        protected override void OnViewChanged(CompoundButton view, EventArgs e) => FireValueChanged(view.Checked);
    }

    public class MvxSeekBarProgressTargetBinding : MvxEventTargetBinding<SeekBar>
    {
        public MvxSeekBarProgressTargetBinding(SeekBar view) : base(view, nameof(SeekBar.ProgressChanged)) { }
        public override Type TargetType => typeof(int);
        protected override void SetValueImpl(object target, object value) => ((SeekBar)target).Progress = (int)value;

        /// <summary>Only moves made by the user go back to the source.</summary>
        protected override void OnViewChanged(SeekBar view, EventArgs e)
        {
            if (((SeekBar.ProgressChangedEventArgs)e).FromUser) FireValueChanged(view.Progress);
        }
    }

    /// <summary>Selects the source's item in the spinner; a pick that differs goes back to the source.</summary>
    public class MvxSpinnerSelectedItemBinding : MvxEventTargetBinding<MvxSpinner>
    {
        object _currentValue;

        public MvxSpinnerSelectedItemBinding(MvxSpinner view) : base(view, nameof(MvxSpinner.ItemSelected)) { }
        public override Type TargetType => typeof(object);

        protected override void SetValueImpl(object target, object value)
        {
            var spinner = (MvxSpinner)target;
            _currentValue = value;
            var position = spinner.Adapter?.GetPosition(value) ?? -1;
            if (position < 0)
            {
                if (value != null) MvxBindingLog.Warning("Value not found for spinner {0}", value);
                return;
            }
            if (position != spinner.SelectedItemPosition) spinner.SetSelection(position);
        }

        protected override void OnViewChanged(MvxSpinner view, EventArgs e)
        {
            var position = ((AdapterView.ItemSelectedEventArgs)e).Position;
            var item = view.Adapter?.GetRawItem(position);
            if (Equals(item, _currentValue)) return;
            _currentValue = item;
            FireValueChanged(item);
        }
    }
}
