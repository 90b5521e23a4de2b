/*
 * Exposes a Java range seek bar (an ImageView subclass with a selected min..max pair inside an
 * absolute range) to managed Android code by forwarding each property and method to the Java
 * object through JNI. Calls from C# go through the shared _members table, which looks up the Java
 * field or method by name and signature, converts arguments to JNI references and releases the
 * local references it made. Calls from Java arrive through the static handler methods named in
 * each Register attribute: each builds and caches a delegate to an n_ method, which finds the
 * managed peer and runs the C# virtual member, so a managed subclass can override Java behavior.
 * Nested types wrap the Java enums NumberType and Thumb and the change-listener interface. For
 * that interface, an invoker wraps Java-side listeners and an implementor turns callbacks into a
 * .NET EventHandler.
 */
using System;
using System.Text;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.App;
using Java.Interop;
using Android.OS;

/// <summary>
/// A Number Seekbar that allows the user to select a range in range {absoluteMin..absoluteMax}
/// </summary>
namespace MiviNor.AndroidViews
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']"
    [Register("com/mivinor/nativeviews/RangeSeekBar", DoNotGenerateAcw = true)]
    [global::Java.Interop.JavaTypeParameters(new string[] { "T extends java.lang.Number" })]
    public class RangeSeekBar : ImageView
    {

        // Caches the delegate through which Java reaches n_GetAbsoluteMaxValue; it stays null
        // until the runtime first asks GetGetAbsoluteMaxValueHandler for it. Each cb_ field below
        // plays the same role for the method in its name.
        static Delegate cb_getAbsoluteMaxValue;

        static Delegate cb_getAbsoluteMinValue;

        static Delegate cb_isDragging;

        static Delegate cb_isNotifyWhileDragging;

        // The suffix follows the JNI parameter signature (Z for boolean), which keeps getter and
        // setter callbacks for one property distinct.
        static Delegate cb_setNotifyWhileDragging_Z;

        static Delegate cb_getSelectedMaxValue;

        // Ljava_lang_Number_ in the name stands for the java.lang.Number parameter of the Java
        // setter, so this cache belongs to the setter, not the getter above it.
        static Delegate cb_setSelectedMaxValue_Ljava_lang_Number_;

        static Delegate cb_getSelectedMinValue;

        static Delegate cb_setSelectedMinValue_Ljava_lang_Number_;

        static Delegate cb_isShowValuesAsDates;

        static Delegate cb_setShowValuesAsDates_Z;

        static Delegate cb_normalizedToValue_D;

        static Delegate cb_resetSelectedValues;

        static Delegate cb_setMinMaxLabels_Ljava_lang_String_Ljava_lang_String_;

        // Holds the callback used when Java calls setOnRangeSeekBarChangeListener on an instance
        // whose class is a managed subclass.
        static Delegate cb_setOnRangeSeekBarChangeListener_Lcom_mivinor_nativeviews_RangeSeekBar_OnRangeSeekBarChangeListener_;

        static Delegate cb_setRangeValues_Ljava_lang_Number_Ljava_lang_Number_;

        static Delegate cb_setTextAboveThumbsColor_I;

        static Delegate cb_setTextAboveThumbsColorResource_I;

        static Delegate cb_setThumbShadowPath_Landroid_graphics_Path_;

        static Delegate cb_valueToNormalized_Ljava_lang_Number_;

        static Delegate cb_valueToString_Ljava_lang_Number_;

        // Unlike the const values below, this is read from the Java static int field (JNI type I)
        // on every access, so it always reflects what the Java class holds at that moment.
        [Register ("ACTIVE_COLOR")]
        public  static int ActiveColor {// field 'ACTIVE_COLOR'
            get {
                return _members.StaticFields.GetInt32Value ("ACTIVE_COLOR.I");
            }
        }

        // Fetches the static java.lang.Integer field each time; TransferLocalRef hands the
        // returned local reference to the wrapper, so no separate DeleteLocalRef is needed here.
        [Register ("DEFAULT_MAXIMUM")]
        public  static global::Java.Lang.Integer DefaultMaximum {// field 'DEFAULT_MAXIMUM'
            get {
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.StaticFields.GetObjectValue ("DEFAULT_MAXIMUM.Ljava/lang/Integer;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Same per-access static field read as DefaultMaximum, for the DEFAULT_MINIMUM field.
        [Register ("DEFAULT_MINIMUM")]
        public  static global::Java.Lang.Integer DefaultMinimum {// field 'DEFAULT_MINIMUM'
            get {
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (_members.StaticFields.GetObjectValue ("DEFAULT_MINIMUM.Ljava/lang/Integer;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Used with ActionPointerIndexShift: 65280 is 0xFF00, so masking an action code keeps bits
        // 8 to 15 and shifting right by 8 gives the pointer index, e.g. (0x0105 & 0xFF00) >> 8 =
        // 1. As C# const values these are compiled into callers, not read from Java at run time.
        [Register ("ACTION_POINTER_INDEX_MASK")]
        public const int ActionPointerIndexMask = 65280;

        //Pointer Functionality to handle multiple touches on the trackbar
        [Register ("ACTION_POINTER_INDEX_SHIFT")]
        public const int ActionPointerIndexShift = 8;

        // A value in density-independent pixels; turning it into screen pixels means multiplying
        // by the display density, e.g. 30 dp at density 2.0 is 60 px.
        [Register ("HEIGHT_IN_DP")]
        public const int HeightInDp = 30;

        [Register ("INVALID_POINTER_ID")]
        public const int InvalidPointerId = 255;

        // left and right padding for text above each thumb
        [Register ("TEXT_LATERAL_PADDING_IN_DP")]
        public const int TextLateralPaddingInDp = 3;

        // Reads and writes the Java instance field absoluteMaxValuePrim (JNI type D, double)
        // directly on each access, bypassing any Java getter or setter, so an assignment here runs
        // none of the Java methods' logic. Only subclasses can reach it.
        [global::Android.Runtime.Register ("absoluteMaxValuePrim")]
        protected  double AbsoluteMaxValuePrim {
            get { return _members.InstanceFields.GetDoubleValue ("absoluteMaxValuePrim.D", this); }
            set { _members.InstanceFields.SetValue ("absoluteMaxValuePrim.D", this, value); }
        }

        // Same direct field access as AbsoluteMaxValuePrim, for the absoluteMinValuePrim field of
        // this Java object.
        [global::Android.Runtime.Register ("absoluteMinValuePrim")]
        protected  double AbsoluteMinValuePrim {
            get { return _members.InstanceFields.GetDoubleValue ("absoluteMinValuePrim.D", this); }
            set { _members.InstanceFields.SetValue ("absoluteMinValuePrim.D", this, value); }
        }

         // Direct read and write of the double field minDeltaForDefault; no copy is kept on the
         // managed side, so each access crosses JNI.
         [global::Android.Runtime.Register ("minDeltaForDefault")]
        protected  double MinDeltaForDefault {
            get { return _members.InstanceFields.GetDoubleValue ("minDeltaForDefault.D", this); }
            set { _members.InstanceFields.SetValue ("minDeltaForDefault.D", this, value); }
        }

        // Direct access to the Java double normalizedMaxValue; ValueToNormalized and
        // NormalizedToValue below convert between such doubles and Number values.
        [global::Android.Runtime.Register ("normalizedMaxValue")]
        protected  double NormalizedMaxValue {
            get { return _members.InstanceFields.GetDoubleValue ("normalizedMaxValue.D", this); }
            set { _members.InstanceFields.SetValue ("normalizedMaxValue.D", this, value); }
        }

        // Direct access to the Java double normalizedMinValue, with the same per-access JNI cost
        // as the other protected fields.
        [global::Android.Runtime.Register ("normalizedMinValue")]
        protected  double NormalizedMinValue {
            get { return _members.InstanceFields.GetDoubleValue ("normalizedMinValue.D", this); }
            set { _members.InstanceFields.SetValue ("normalizedMinValue.D", this, value); }
        }

        // Raw jclass handle of the Java RangeSeekBar class, taken from the shared _members table
        // rather than looked up again.
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        // Returning this type's own member table, not ImageView's, makes the base Java.Lang.Object
        // machinery resolve every field and method against the RangeSeekBar Java class.
        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        // Together with ThresholdType, tells the base class which Java class and managed type this
        // wrapper represents; InvokeVirtual calls compare the instance's real managed type against
        // it to choose a virtual or non-virtual Java call, so a subclass override that calls the
        // base member reaches the Java code instead of re-entering itself.
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        // The managed type registered in _members; a managed subclass differs from it, which
        // switches base calls to the non-virtual path.
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        // Wraps an already existing Java object without creating a new one; the runtime uses it
        // when a Java RangeSeekBar reaches managed code, and transfer says whether the wrapper
        // takes over the incoming reference.
        protected RangeSeekBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {}

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/constructor[@name='RangeSeekBar' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int']]"
        [Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
        public unsafe RangeSeekBar (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1, int p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle means a derived constructor or the runtime already bound this
            // object to a Java instance; creating another here would leave two Java objects for
            // one managed peer.
            if (Handle != IntPtr.Zero)
                return;

              // The argument array lives on the stack only for this call; a null context or
              // attribute set becomes IntPtr.Zero, which Java receives as null, and non-null ones
              // pass their existing handle without a new reference.
              JniArgumentValue* __args = stackalloc JniArgumentValue [3];
              __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
              __args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) (global::Android.Util.IAttributeSet) p1).Handle);
              // The int is passed through unchanged as the third Java constructor argument.
              __args [2] = new JniArgumentValue (p2);

              // StartCreateInstance receives GetType(), so when this runs for a managed subclass,
              // the Java class allocated is the one registered for that subclass, letting Java
              // calls reach its overrides.
              var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", GetType (), __args);
              // The handle is stored before FinishCreateInstance runs the Java constructor, so a
              // virtual call the Java constructor makes back into managed code already finds this
              // peer; TransferLocalRef gives the local reference to the object.
              SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
              _members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this, __args);
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/constructor[@name='RangeSeekBar' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
        [Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public unsafe RangeSeekBar (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Same guard as the three-argument constructor: an already bound handle skips creating
            // a second Java object.
            if (Handle != IntPtr.Zero)
                return;

              JniArgumentValue* __args = stackalloc JniArgumentValue [2];
              __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
              __args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) (global::Android.Util.IAttributeSet) p1).Handle);

              // The signature string must match a Java constructor exactly; with a mismatch the
              // JNI lookup fails at this call.
              var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType (), __args);
              SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
              _members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/constructor[@name='RangeSeekBar' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register (".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe RangeSeekBar (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

              // Only the Context is passed; a null one is sent to Java as IntPtr.Zero.
              JniArgumentValue* __args = stackalloc JniArgumentValue [1];
              __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);

              var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
              SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
              _members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='getAbsoluteMaxValue' and count(parameter)=0]"
        public virtual unsafe global::Java.Lang.Object AbsoluteMaxValue {
            // The third Register argument names the static method the runtime calls to obtain the
            // Java-to-managed delegate; renaming GetGetAbsoluteMaxValueHandler without changing
            // this string breaks overrides of this property in subclasses.
            [Register ("getAbsoluteMaxValue", "()Ljava/lang/Number;", "GetGetAbsoluteMaxValueHandler")]
            get {
                // The Java Number comes back as a plain Java.Lang.Object wrapper, since the Java
                // type parameter T is not carried into this class; callers cast or convert it
                // themselves. A null Java result gives a zero handle, and GetObject then returns
                // null.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getAbsoluteMaxValue.()Ljava/lang/Number;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Creates the delegate once and reuses it on every later request;
        // JNINativeWrapper.CreateDelegate wraps n_GetAbsoluteMaxValue so managed exceptions are
        // handled at the JNI boundary instead of unwinding through Java frames.
        static Delegate GetGetAbsoluteMaxValueHandler ()
        {
            if (cb_getAbsoluteMaxValue == null)
                cb_getAbsoluteMaxValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAbsoluteMaxValue);
            return cb_getAbsoluteMaxValue;
        }

        // Entered from Java with raw environment and this pointers; DoNotTransfer because JNI owns
        // native__this for the call, and ToLocalJniHandle turns the managed result into a new
        // local reference that Java receives as the return value.
        static IntPtr n_GetAbsoluteMaxValue (IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AbsoluteMaxValue);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='getAbsoluteMinValue' and count(parameter)=0]"
        public virtual unsafe global::Java.Lang.Object AbsoluteMinValue {
            [Register ("getAbsoluteMinValue", "()Ljava/lang/Number;", "GetGetAbsoluteMinValueHandler")]
            get {
                // Same ownership handling as AbsoluteMaxValue: the returned reference belongs to
                // the wrapper via TransferLocalRef.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getAbsoluteMinValue.()Ljava/lang/Number;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetAbsoluteMinValueHandler ()
        {
            // Lazily built and cached like the AbsoluteMaxValue handler, for the
            // getAbsoluteMinValue callback.
            if (cb_getAbsoluteMinValue == null)
                cb_getAbsoluteMinValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAbsoluteMinValue);
            return cb_getAbsoluteMinValue;
        }

        static IntPtr n_GetAbsoluteMinValue (IntPtr jnienv, IntPtr native__this)
        {
            // Runs the most derived managed override of AbsoluteMinValue and returns it to Java as
            // a fresh local reference.
            return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AbsoluteMinValue);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='isDragging' and count(parameter)=0]"
        public virtual unsafe bool IsDragging {
            [Register ("isDragging", "()Z", "GetIsDraggingHandler")]
            get {
                // The boolean comes back by value, so no reference is created or released.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isDragging.()Z", this, null);
            }
        }

        static Delegate GetIsDraggingHandler ()
        {
            if (cb_isDragging == null)
                cb_isDragging = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDragging);
            return cb_isDragging;
        }

        // The managed bool goes straight back to Java; primitive results need no handle
        // conversion.
        static bool n_IsDragging (IntPtr jnienv, IntPtr native__this)
        {
            return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsDragging;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='isNotifyWhileDragging' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='setNotifyWhileDragging' and count(parameter)=1 and parameter[1][@type='boolean']]"
        public virtual unsafe bool NotifyWhileDragging {
            // Getter and setter map to two Java methods, each with its own Register entry and
            // handler, so Java reaches whichever accessor a subclass overrides.
            [Register ("isNotifyWhileDragging", "()Z", "GetIsNotifyWhileDraggingHandler")]
            get {
                return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isNotifyWhileDragging.()Z", this, null);
            }
            [Register ("setNotifyWhileDragging", "(Z)V", "GetSetNotifyWhileDragging_ZHandler")]
            set {
                // A single stack-allocated argument carries the value as a JNI boolean.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("setNotifyWhileDragging.(Z)V", this, __args);
            }
        }

        static Delegate GetIsNotifyWhileDraggingHandler ()
        {
            if (cb_isNotifyWhileDragging == null)
                cb_isNotifyWhileDragging = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsNotifyWhileDragging);
            return cb_isNotifyWhileDragging;
        }

        // Returns the managed getter's result for a Java call to isNotifyWhileDragging.
        static bool n_IsNotifyWhileDragging (IntPtr jnienv, IntPtr native__this)
        {
            return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NotifyWhileDragging;
        }

        static Delegate GetSetNotifyWhileDragging_ZHandler ()
        {
            if (cb_setNotifyWhileDragging_Z == null)
                cb_setNotifyWhileDragging_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetNotifyWhileDragging_Z);
            return cb_setNotifyWhileDragging_Z;
        }

        // Assigning the property here dispatches to the most derived managed override, which is
        // how a subclass setter runs when Java calls setNotifyWhileDragging.
        static void n_SetNotifyWhileDragging_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NotifyWhileDragging = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='getSelectedMaxValue' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='setSelectedMaxValue' and count(parameter)=1 and parameter[1][@type='T']]"
        public virtual unsafe global::Java.Lang.Object SelectedMaxValue {
            [Register ("getSelectedMaxValue", "()Ljava/lang/Number;", "GetGetSelectedMaxValueHandler")]
            get {
                // The returned Number is wrapped as Java.Lang.Object, and the wrapper takes over
                // its local reference.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getSelectedMaxValue.()Ljava/lang/Number;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setSelectedMaxValue", "(Ljava/lang/Number;)V", "GetSetSelectedMaxValue_Ljava_lang_Number_Handler")]
            set {
                // ToLocalJniHandle makes a fresh local reference for the value (IntPtr.Zero for
                // null), which the finally block deletes whether or not the Java call throws;
                // without that release, repeated sets would fill the JNI local reference table.
                IntPtr native_p0 = JNIEnv.ToLocalJniHandle (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_p0);
                    _members.InstanceMethods.InvokeVirtualVoidMethod ("setSelectedMaxValue.(Ljava/lang/Number;)V", this, __args);
                } finally {
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }
        }

        static Delegate GetGetSelectedMaxValueHandler ()
        {
            // Cached delegate for Java calls to getSelectedMaxValue on managed subclasses.
            if (cb_getSelectedMaxValue == null)
                cb_getSelectedMaxValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSelectedMaxValue);
            return cb_getSelectedMaxValue;
        }

        static IntPtr n_GetSelectedMaxValue (IntPtr jnienv, IntPtr native__this)
        {
            // The managed getter's result becomes a new local reference for Java.
            return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SelectedMaxValue);
        }

        static Delegate GetSetSelectedMaxValue_Ljava_lang_Number_Handler ()
        {
            // Built once, then reused for each Java call to setSelectedMaxValue.
            if (cb_setSelectedMaxValue_Ljava_lang_Number_ == null)
                cb_setSelectedMaxValue_Ljava_lang_Number_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSelectedMaxValue_Ljava_lang_Number_);
            return cb_setSelectedMaxValue_Ljava_lang_Number_;
        }

        static void n_SetSelectedMaxValue_Ljava_lang_Number_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // Both handles are borrowed from the JNI call frame, hence DoNotTransfer; nothing from
            // this frame is released here, and the base setter creates and frees its own reference
            // for the value.
            global::MiviNor.AndroidViews.RangeSeekBar __this = global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SelectedMaxValue = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='getSelectedMinValue' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='setSelectedMinValue' and count(parameter)=1 and parameter[1][@type='T']]"
        public virtual unsafe global::Java.Lang.Object SelectedMinValue {
            [Register ("getSelectedMinValue", "()Ljava/lang/Number;", "GetGetSelectedMinValueHandler")]
            get {
                // Same reference handling as SelectedMaxValue, against getSelectedMinValue.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getSelectedMinValue.()Ljava/lang/Number;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setSelectedMinValue", "(Ljava/lang/Number;)V", "GetSetSelectedMinValue_Ljava_lang_Number_Handler")]
            set {
                // The local reference for the new lower value is released in finally, as in the
                // SelectedMaxValue setter.
                IntPtr native_p0 = JNIEnv.ToLocalJniHandle (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_p0);
                    _members.InstanceMethods.InvokeVirtualVoidMethod ("setSelectedMinValue.(Ljava/lang/Number;)V", this, __args);
                } finally {
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }
        }

        static Delegate GetGetSelectedMinValueHandler ()
        {
            if (cb_getSelectedMinValue == null)
                cb_getSelectedMinValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSelectedMinValue);
            return cb_getSelectedMinValue;
        }

        static IntPtr n_GetSelectedMinValue (IntPtr jnienv, IntPtr native__this)
        {
            // Mirrors n_GetSelectedMaxValue for the lower selected value.
            return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SelectedMinValue);
        }

        static Delegate GetSetSelectedMinValue_Ljava_lang_Number_Handler ()
        {
            if (cb_setSelectedMinValue_Ljava_lang_Number_ == null)
                cb_setSelectedMinValue_Ljava_lang_Number_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSelectedMinValue_Ljava_lang_Number_);
            return cb_setSelectedMinValue_Ljava_lang_Number_;
        }

        static void n_SetSelectedMinValue_Ljava_lang_Number_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // Looks up the peer and value with borrowed handles, then assigns through the managed
            // setter.
            global::MiviNor.AndroidViews.RangeSeekBar __this = global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SelectedMinValue = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='isShowValuesAsDates' and count(parameter)=0]"
        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='setShowValuesAsDates' and count(parameter)=1 and parameter[1][@type='boolean']]"
        public virtual unsafe bool ShowValuesAsDates {
            [Register ("isShowValuesAsDates", "()Z", "GetIsShowValuesAsDatesHandler")]
            get {
                // Forwarded to isShowValuesAsDates on each read; this wrapper keeps no copy of the
                // flag.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isShowValuesAsDates.()Z", this, null);
            }
            [Register ("setShowValuesAsDates", "(Z)V", "GetSetShowValuesAsDates_ZHandler")]
            set {
                // The flag is sent as a JNI boolean to setShowValuesAsDates.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("setShowValuesAsDates.(Z)V", this, __args);
            }
        }

        static Delegate GetIsShowValuesAsDatesHandler ()
        {
            if (cb_isShowValuesAsDates == null)
                cb_isShowValuesAsDates = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsShowValuesAsDates);
            return cb_isShowValuesAsDates;
        }

        static bool n_IsShowValuesAsDates (IntPtr jnienv, IntPtr native__this)
        {
            return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ShowValuesAsDates;
        }

        static Delegate GetSetShowValuesAsDates_ZHandler ()
        {
            if (cb_setShowValuesAsDates_Z == null)
                cb_setShowValuesAsDates_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetShowValuesAsDates_Z);
            return cb_setShowValuesAsDates_Z;
        }

        static void n_SetShowValuesAsDates_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            // Routes a Java call to setShowValuesAsDates to the managed property setter, so a
            // subclass override runs.
            global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ShowValuesAsDates = p0;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='normalizedToValue' and count(parameter)=1 and parameter[1][@type='double']]"
        [Register ("normalizedToValue", "(D)Ljava/lang/Number;", "GetNormalizedToValue_DHandler")]
        protected virtual unsafe global::Java.Lang.Object NormalizedToValue (double p0)
        {
            // Protected and virtual so a subclass can replace the Java conversion from a double to
            // a Number: Java calls reach an override through n_NormalizedToValue_D, while calling
            // this base member from managed code runs the Java implementation.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (p0);
            // The resulting Number reference is owned by the returned wrapper; null from Java
            // yields null.
            return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeVirtualObjectMethod ("normalizedToValue.(D)Ljava/lang/Number;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetNormalizedToValue_DHandler ()
        {
            if (cb_normalizedToValue_D == null)
                cb_normalizedToValue_D = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double, IntPtr>) n_NormalizedToValue_D);
            return cb_normalizedToValue_D;
        }

        static IntPtr n_NormalizedToValue_D (IntPtr jnienv, IntPtr native__this, double p0)
        {
            // Passes the double unchanged to the managed method and returns its Number as a new
            // local reference.
            return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NormalizedToValue (p0));
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='resetSelectedValues' and count(parameter)=0]"
        [Register ("resetSelectedValues", "()V", "GetResetSelectedValuesHandler")]
        public virtual unsafe void ResetSelectedValues ()
        {
            // No arguments, so null is passed in place of an argument array.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("resetSelectedValues.()V", this, null);
        }

        static Delegate GetResetSelectedValuesHandler ()
        {
            if (cb_resetSelectedValues == null)
                cb_resetSelectedValues = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ResetSelectedValues);
            return cb_resetSelectedValues;
        }

        static void n_ResetSelectedValues (IntPtr jnienv, IntPtr native__this)
        {
            // Lets a managed subclass override run when Java calls resetSelectedValues.
            global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ResetSelectedValues ();
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='setMinMaxLabels' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [Register ("setMinMaxLabels", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetMinMaxLabels_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe void SetMinMaxLabels (string p0, string p1)
        {
            // Both managed strings become new Java string local references before the call and are
            // released in the finally block in any outcome, so a thrown Java exception does not
            // leak them.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = JNIEnv.NewString (p1);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("setMinMaxLabels.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
                JNIEnv.DeleteLocalRef (native_p1);
            }
        }

        static Delegate GetSetMinMaxLabels_Ljava_lang_String_Ljava_lang_String_Handler ()
        {
            if (cb_setMinMaxLabels_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_setMinMaxLabels_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMinMaxLabels_Ljava_lang_String_Ljava_lang_String_);
            return cb_setMinMaxLabels_Ljava_lang_String_Ljava_lang_String_;
        }

        static void n_SetMinMaxLabels_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::MiviNor.AndroidViews.RangeSeekBar __this = global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // GetString with DoNotTransfer copies the Java strings into managed strings and leaves
            // the references to JNI, which frees them when the native call returns.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.SetMinMaxLabels (p0, p1);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='setOnRangeSeekBarChangeListener' and count(parameter)=1 and parameter[1][@type='com.mivinor.nativeviews.RangeSeekBar.OnRangeSeekBarChangeListener&lt;T&gt;']]"
        [Register ("setOnRangeSeekBarChangeListener", "(Lcom/mivinor/nativeviews/RangeSeekBar$OnRangeSeekBarChangeListener;)V", "GetSetOnRangeSeekBarChangeListener_Lcom_mivinor_nativeviews_RangeSeekBar_OnRangeSeekBarChangeListener_Handler")]
        public virtual unsafe void SetOnRangeSeekBarChangeListener (global::MiviNor.AndroidViews.RangeSeekBar.IOnRangeSeekBarChangeListener p0)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // The listener's own handle is passed with no new reference, so nothing needs
            // releasing; the cast makes any IJavaObject that is not a Java.Lang.Object throw
            // InvalidCastException, and null goes to Java as IntPtr.Zero.
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) (global::MiviNor.AndroidViews.RangeSeekBar.IOnRangeSeekBarChangeListener) p0).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("setOnRangeSeekBarChangeListener.(Lcom/mivinor/nativeviews/RangeSeekBar$OnRangeSeekBarChangeListener;)V", this, __args);
        }

        static Delegate GetSetOnRangeSeekBarChangeListener_Lcom_mivinor_nativeviews_RangeSeekBar_OnRangeSeekBarChangeListener_Handler ()
        {
            if (cb_setOnRangeSeekBarChangeListener_Lcom_mivinor_nativeviews_RangeSeekBar_OnRangeSeekBarChangeListener_ == null)
                cb_setOnRangeSeekBarChangeListener_Lcom_mivinor_nativeviews_RangeSeekBar_OnRangeSeekBarChangeListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnRangeSeekBarChangeListener_Lcom_mivinor_nativeviews_RangeSeekBar_OnRangeSeekBarChangeListener_);
            return cb_setOnRangeSeekBarChangeListener_Lcom_mivinor_nativeviews_RangeSeekBar_OnRangeSeekBarChangeListener_;
        }

        static void n_SetOnRangeSeekBarChangeListener_Lcom_mivinor_nativeviews_RangeSeekBar_OnRangeSeekBarChangeListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::MiviNor.AndroidViews.RangeSeekBar __this = global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // GetObject returns the existing managed listener registered for this handle,
            // otherwise an IOnRangeSeekBarChangeListenerInvoker wrapping the Java object, as named
            // in the interface's Register attribute.
            global::MiviNor.AndroidViews.RangeSeekBar.IOnRangeSeekBarChangeListener p0 = global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar.IOnRangeSeekBarChangeListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetOnRangeSeekBarChangeListener (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='setRangeValues' and count(parameter)=2 and parameter[1][@type='T'] and parameter[2][@type='T']]"
        [Register ("setRangeValues", "(Ljava/lang/Number;Ljava/lang/Number;)V", "GetSetRangeValues_Ljava_lang_Number_Ljava_lang_Number_Handler")]
        public virtual unsafe void SetRangeValues (global::Java.Lang.Object p0, global::Java.Lang.Object p1)
        {
            // Both bounds are turned into local references together and both released in finally;
            // p0 and p1 reach Java in that order as the two Number arguments of setRangeValues.
            IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
            IntPtr native_p1 = JNIEnv.ToLocalJniHandle (p1);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (native_p1);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("setRangeValues.(Ljava/lang/Number;Ljava/lang/Number;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
                JNIEnv.DeleteLocalRef (native_p1);
            }
        }

        static Delegate GetSetRangeValues_Ljava_lang_Number_Ljava_lang_Number_Handler ()
        {
            if (cb_setRangeValues_Ljava_lang_Number_Ljava_lang_Number_ == null)
                cb_setRangeValues_Ljava_lang_Number_Ljava_lang_Number_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetRangeValues_Ljava_lang_Number_Ljava_lang_Number_);
            return cb_setRangeValues_Ljava_lang_Number_Ljava_lang_Number_;
        }

        static void n_SetRangeValues_Ljava_lang_Number_Ljava_lang_Number_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::MiviNor.AndroidViews.RangeSeekBar __this = global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Each bound is wrapped from a borrowed handle before the managed method runs.
            global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.Object p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.SetRangeValues (p0, p1);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='setTextAboveThumbsColor' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("setTextAboveThumbsColor", "(I)V", "GetSetTextAboveThumbsColor_IHandler")]
        public virtual unsafe void SetTextAboveThumbsColor (int p0)
        {
            // The int goes to Java unchanged; SetTextAboveThumbsColorResource below has the same
            // JNI signature, so the two differ only in which Java method is called.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("setTextAboveThumbsColor.(I)V", this, __args);
        }

        static Delegate GetSetTextAboveThumbsColor_IHandler ()
        {
            if (cb_setTextAboveThumbsColor_I == null)
                cb_setTextAboveThumbsColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTextAboveThumbsColor_I);
            return cb_setTextAboveThumbsColor_I;
        }

        static void n_SetTextAboveThumbsColor_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetTextAboveThumbsColor (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='setTextAboveThumbsColorResource' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("setTextAboveThumbsColorResource", "(I)V", "GetSetTextAboveThumbsColorResource_IHandler")]
        public virtual unsafe void SetTextAboveThumbsColorResource (int p0)
        {
            // The int is forwarded unchanged to setTextAboveThumbsColorResource.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("setTextAboveThumbsColorResource.(I)V", this, __args);
        }

        static Delegate GetSetTextAboveThumbsColorResource_IHandler ()
        {
            if (cb_setTextAboveThumbsColorResource_I == null)
                cb_setTextAboveThumbsColorResource_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTextAboveThumbsColorResource_I);
            return cb_setTextAboveThumbsColorResource_I;
        }

        static void n_SetTextAboveThumbsColorResource_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetTextAboveThumbsColorResource (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='setThumbShadowPath' and count(parameter)=1 and parameter[1][@type='android.graphics.Path']]"
        [Register ("setThumbShadowPath", "(Landroid/graphics/Path;)V", "GetSetThumbShadowPath_Landroid_graphics_Path_Handler")]
        public virtual unsafe void SetThumbShadowPath (global::Android.Graphics.Path p0)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // The Path's existing handle is passed, so this wrapper hands Java the same object
            // rather than a copy; null becomes IntPtr.Zero.
            __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("setThumbShadowPath.(Landroid/graphics/Path;)V", this, __args);
        }

        static Delegate GetSetThumbShadowPath_Landroid_graphics_Path_Handler ()
        {
            if (cb_setThumbShadowPath_Landroid_graphics_Path_ == null)
                cb_setThumbShadowPath_Landroid_graphics_Path_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetThumbShadowPath_Landroid_graphics_Path_);
            return cb_setThumbShadowPath_Landroid_graphics_Path_;
        }

        static void n_SetThumbShadowPath_Landroid_graphics_Path_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::MiviNor.AndroidViews.RangeSeekBar __this = global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Wraps the borrowed Path handle so the managed override receives an
            // Android.Graphics.Path.
            global::Android.Graphics.Path p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Path> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetThumbShadowPath (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='valueToNormalized' and count(parameter)=1 and parameter[1][@type='T']]"
        [Register ("valueToNormalized", "(Ljava/lang/Number;)D", "GetValueToNormalized_Ljava_lang_Number_Handler")]
        protected virtual unsafe double ValueToNormalized (global::Java.Lang.Object p0)
        {
            // Opposite signature to NormalizedToValue: a Number in, a double out. The double
            // returns by value, so only the argument reference needs releasing in finally.
            IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                return _members.InstanceMethods.InvokeVirtualDoubleMethod ("valueToNormalized.(Ljava/lang/Number;)D", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        static Delegate GetValueToNormalized_Ljava_lang_Number_Handler ()
        {
            if (cb_valueToNormalized_Ljava_lang_Number_ == null)
                cb_valueToNormalized_Ljava_lang_Number_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, double>) n_ValueToNormalized_Ljava_lang_Number_);
            return cb_valueToNormalized_Ljava_lang_Number_;
        }

        static double n_ValueToNormalized_Ljava_lang_Number_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::MiviNor.AndroidViews.RangeSeekBar __this = global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
            // The double goes back to Java directly, with no reference to create.
            return __this.ValueToNormalized (p0);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar']/method[@name='valueToString' and count(parameter)=1 and parameter[1][@type='java.lang.Number']]"
        [Register ("valueToString", "(Ljava/lang/Number;)Ljava/lang/String;", "GetValueToString_Ljava_lang_Number_Handler")]
        protected virtual unsafe string ValueToString (global::Java.Lang.Object p0)
        {
            // The argument reference is released in finally, separately from the result.
            IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                // GetString with TransferLocalRef turns the Java String result into a managed
                // string and deletes the returned local reference in one step.
                return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("valueToString.(Ljava/lang/Number;)Ljava/lang/String;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        static Delegate GetValueToString_Ljava_lang_Number_Handler ()
        {
            if (cb_valueToString_Ljava_lang_Number_ == null)
                cb_valueToString_Ljava_lang_Number_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ValueToString_Ljava_lang_Number_);
            return cb_valueToString_Ljava_lang_Number_;
        }

        static IntPtr n_ValueToString_Ljava_lang_Number_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::MiviNor.AndroidViews.RangeSeekBar __this = global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
            // NewString creates the local reference Java receives as the method's return value.
            return JNIEnv.NewString (__this.ValueToString (p0));
        }

        // Single member table for the Java class com/mivinor/nativeviews/RangeSeekBar, shared by
        // every instance: it caches field and method IDs looked up by name and signature, and it
        // is what JniPeerMembers, ThresholdClass and class_ref return.
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/mivinor/nativeviews/RangeSeekBar", typeof (RangeSeekBar));

        // Metadata.xml XPath class reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.NumberType']"
        [Register ("com/mivinor/nativeviews/RangeSeekBar$NumberType", DoNotGenerateAcw=true)]
        protected internal sealed class NumberType : global::Java.Lang.Enum {

            /// <summary>
            /// Reads the BIG_DECIMAL static field of the Java enum on every access;
            /// TransferLocalRef gives the returned reference to the wrapper. The other constants
            /// below follow the same pattern with their own field names.
            /// </summary>
            public static global::MiviNor.AndroidViews.RangeSeekBar.NumberType BigDecimal {
                // Metadata.xml XPath field reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.NumberType']/field[@name='BIG_DECIMAL']"
                [Register ("BIG_DECIMAL")]
                get {
                    return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar.NumberType> (_members.StaticFields.GetObjectValue ("BIG_DECIMAL.Lcom/mivinor/nativeviews/RangeSeekBar$NumberType;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            public static global::MiviNor.AndroidViews.RangeSeekBar.NumberType Byte {
                // Metadata.xml XPath field reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.NumberType']/field[@name='BYTE']"
                [Register ("BYTE")]
                get {
                    return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar.NumberType> (_members.StaticFields.GetObjectValue ("BYTE.Lcom/mivinor/nativeviews/RangeSeekBar$NumberType;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            public static global::MiviNor.AndroidViews.RangeSeekBar.NumberType Double {
                // Metadata.xml XPath field reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.NumberType']/field[@name='DOUBLE']"
                [Register ("DOUBLE")]
                get {
                    return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar.NumberType> (_members.StaticFields.GetObjectValue ("DOUBLE.Lcom/mivinor/nativeviews/RangeSeekBar$NumberType;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            public static global::MiviNor.AndroidViews.RangeSeekBar.NumberType Float {
                // Metadata.xml XPath field reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.NumberType']/field[@name='FLOAT']"
                [Register ("FLOAT")]
                get {
                    return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar.NumberType> (_members.StaticFields.GetObjectValue ("FLOAT.Lcom/mivinor/nativeviews/RangeSeekBar$NumberType;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// The field key pairs the Java constant name INTEGER with the JNI type of the enum
            /// class.
            /// </summary>
            public static global::MiviNor.AndroidViews.RangeSeekBar.NumberType Integer {
                // Metadata.xml XPath field reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.NumberType']/field[@name='INTEGER']"
                [Register ("INTEGER")]
                get {
                    return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar.NumberType> (_members.StaticFields.GetObjectValue ("INTEGER.Lcom/mivinor/nativeviews/RangeSeekBar$NumberType;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            public static global::MiviNor.AndroidViews.RangeSeekBar.NumberType Long {
                // Metadata.xml XPath field reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.NumberType']/field[@name='LONG']"
                [Register ("LONG")]
                get {
                    return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar.NumberType> (_members.StaticFields.GetObjectValue ("LONG.Lcom/mivinor/nativeviews/RangeSeekBar$NumberType;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            public static global::MiviNor.AndroidViews.RangeSeekBar.NumberType Short {
                // Metadata.xml XPath field reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.NumberType']/field[@name='SHORT']"
                [Register ("SHORT")]
                get {
                    return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar.NumberType> (_members.StaticFields.GetObjectValue ("SHORT.Lcom/mivinor/nativeviews/RangeSeekBar$NumberType;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Returns the enum's class handle from NumberType's own _members table, not
            /// RangeSeekBar's.
            /// </summary>
            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Internal, so the runtime wraps existing Java enum instances and no other assembly
            /// can construct new constants.
            /// </summary>
            internal NumberType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {}

            // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.NumberType']/method[@name='fromNumber' and count(parameter)=1 and parameter[1][@type='E']]"
            [Register ("fromNumber", "(Ljava/lang/Number;)Lcom/mivinor/nativeviews/RangeSeekBar$NumberType;", "")]
            [global::Java.Interop.JavaTypeParameters (new string [] {"E extends java.lang.Number"})]
            public static unsafe global::MiviNor.AndroidViews.RangeSeekBar.NumberType FromNumber (global::Java.Lang.Object p0)
            {
                // Static Java call, so no receiver is passed; the Number argument becomes a local
                // reference released in finally, and the returned enum reference belongs to the
                // wrapper.
                IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_p0);
                    return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar.NumberType> (_members.StaticMethods.InvokeObjectMethod ("fromNumber.(Ljava/lang/Number;)Lcom/mivinor/nativeviews/RangeSeekBar$NumberType;", __args).Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.NumberType']/method[@name='toNumber' and count(parameter)=1 and parameter[1][@type='double']]"
            [Register ("toNumber", "(D)Ljava/lang/Number;", "")]
            public unsafe global::Java.Lang.Number ToNumber (double p0)
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (p0);
                // InvokeAbstractObjectMethod always dispatches virtually on the Java object, so
                // the receiver's runtime Java class decides which toNumber runs.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Number> (_members.InstanceMethods.InvokeAbstractObjectMethod ("toNumber.(D)Ljava/lang/Number;", this, __args).Handle, JniHandleOwnership.TransferLocalRef);
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.NumberType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("valueOf", "(Ljava/lang/String;)Lcom/mivinor/nativeviews/RangeSeekBar$NumberType;", "")]
            public static unsafe global::MiviNor.AndroidViews.RangeSeekBar.NumberType ValueOf (string p0)
            {
                // Matches a constant by its Java name, such as INTEGER, not the managed property
                // name Integer; for an unknown name Java's valueOf throws
                // IllegalArgumentException, which surfaces as a managed exception.
                IntPtr native_p0 = JNIEnv.NewString (p0);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_p0);
                    return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar.NumberType> (_members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/mivinor/nativeviews/RangeSeekBar$NumberType;", __args).Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.NumberType']/method[@name='values' and count(parameter)=0]"
            [Register ("values", "()[Lcom/mivinor/nativeviews/RangeSeekBar$NumberType;", "")]
            public static unsafe global::MiviNor.AndroidViews.RangeSeekBar.NumberType[] Values ()
            {
                // GetArray copies the Java array into a new managed NumberType[] in the
                // declaration order values() returns, and TransferLocalRef frees the array
                // reference.
                return (global::MiviNor.AndroidViews.RangeSeekBar.NumberType[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/mivinor/nativeviews/RangeSeekBar$NumberType;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::MiviNor.AndroidViews.RangeSeekBar.NumberType));
            }

            /// <summary>
            /// Member table for the nested enum class, separate from RangeSeekBar's.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/mivinor/nativeviews/RangeSeekBar$NumberType", typeof (NumberType));
        }

        // Carries the three arguments of onRangeSeekBarValuesChanged unchanged from the
        // implementor to EventHandler subscribers: P0 is the RangeSeekBar argument, P1 and P2 the
        // two Number values in callback order.
        public class RangeSeekBarChangeEventArgs : EventArgs {
            
            public RangeSeekBarChangeEventArgs (RangeSeekBar p0, Java.Lang.Object p1, Java.Lang.Object p2) : base ()
            {
                // Fields are set only here, so the arguments cannot change after the event is
                // raised.
                this.p0 = p0;
                this.p1 = p1;
                this.p2 = p2;
            }

            RangeSeekBar p0;
            public RangeSeekBar P0 {
                get { return p0; }
            }

            Java.Lang.Object p1;
            public Java.Lang.Object P1 {
                get { return p1; }
            }

            Java.Lang.Object p2;
            public Java.Lang.Object P2 {
                get { return p2; }
            }
        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.mivinor.nativeviews']/interface[@name='RangeSeekBar.OnRangeSeekBarChangeListener']"
        [Register ("com/mivinor/nativeviews/RangeSeekBar$OnRangeSeekBarChangeListener", "", "MiviNor.AndroidViews.RangeSeekBar/IOnRangeSeekBarChangeListenerInvoker")]
        [global::Java.Interop.JavaTypeParameters (new string [] {"T extends java.lang.Number"})]
        public interface IOnRangeSeekBarChangeListener : IJavaObject {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/interface[@name='RangeSeekBar.OnRangeSeekBarChangeListener']/method[@name='onRangeSeekBarValuesChanged' and count(parameter)=3 and parameter[1][@type='com.mivinor.nativeviews.RangeSeekBar&lt;T&gt;'] and parameter[2][@type='T'] and parameter[3][@type='T']]"
            [Register ("onRangeSeekBarValuesChanged", "(Lcom/mivinor/nativeviews/RangeSeekBar;Ljava/lang/Number;Ljava/lang/Number;)V", "GetOnRangeSeekBarValuesChanged_Lcom_mivinor_nativeviews_RangeSeekBar_Ljava_lang_Number_Ljava_lang_Number_Handler:MiviNor.AndroidViews.RangeSeekBar/IOnRangeSeekBarChangeListenerInvoker, MiviNor.AndroidViews")]
            void OnRangeSeekBarValuesChanged (global::MiviNor.AndroidViews.RangeSeekBar p0, global::Java.Lang.Object p1, global::Java.Lang.Object p2);

        }

        // Gives managed code a callable view of a Java object that implements
        // OnRangeSeekBarChangeListener but has no managed peer; the interface's Register attribute
        // names this type so GetObject builds one on demand.
        [Register ("com/mivinor/nativeviews/RangeSeekBar$OnRangeSeekBarChangeListener", DoNotGenerateAcw=true)]
        internal class IOnRangeSeekBarChangeListenerInvoker : global::Java.Lang.Object, IOnRangeSeekBarChangeListener {
            /// <summary>
            /// Global reference to the concrete Java class of the wrapped object, taken in the
            /// constructor and freed in Dispose; it serves as ThresholdClass and as the class for
            /// GetMethodID, so method IDs resolve against the real implementing class.
            /// </summary>
            IntPtr class_ref;
            /// <summary>
            /// The interface class itself, used by Validate for the instance check.
            /// </summary>
            static IntPtr java_class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Hides the base GetObject so callers get the interface type directly.
            /// </summary>
            public static new global::MiviNor.AndroidViews.RangeSeekBar.IOnRangeSeekBarChangeListener GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar.IOnRangeSeekBarChangeListener> (handle, transfer);
            }

            static IntPtr Validate (IntPtr handle)
            {
                // Runs inside the base constructor call, before any wrapper exists, so a handle
                // whose object does not implement the Java interface is rejected with
                // InvalidCastException naming its real class, instead of producing a wrapper whose
                // calls fail later.
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "com.mivinor.nativeviews.RangeSeekBar.OnRangeSeekBarChangeListener"));
                return handle;
            }

            protected override void Dispose (bool disposing)
            {
                // Releases the class global reference before the base disposes the object handle;
                // zeroing it makes a second Dispose skip DeleteGlobalRef rather than delete the
                // same reference twice.
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            public IOnRangeSeekBarChangeListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                // GetObjectClass returns a local reference valid only in the current JNI frame, so
                // it is promoted to a global one for the wrapper's lifetime and the local one
                // deleted at once.
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            static Delegate cb_onRangeSeekBarValuesChanged_Lcom_mivinor_nativeviews_RangeSeekBar_Ljava_lang_Number_Ljava_lang_Number_;
#pragma warning disable 0169
            /// <summary>
            /// Named in the interface method's Register attribute together with this invoker type,
            /// so the runtime can find it when a managed listener implementation must be called
            /// from Java.
            /// </summary>
            static Delegate GetOnRangeSeekBarValuesChanged_Lcom_mivinor_nativeviews_RangeSeekBar_Ljava_lang_Number_Ljava_lang_Number_Handler ()
            {
                if (cb_onRangeSeekBarValuesChanged_Lcom_mivinor_nativeviews_RangeSeekBar_Ljava_lang_Number_Ljava_lang_Number_ == null)
                    cb_onRangeSeekBarValuesChanged_Lcom_mivinor_nativeviews_RangeSeekBar_Ljava_lang_Number_Ljava_lang_Number_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_OnRangeSeekBarValuesChanged_Lcom_mivinor_nativeviews_RangeSeekBar_Ljava_lang_Number_Ljava_lang_Number_);
                return cb_onRangeSeekBarValuesChanged_Lcom_mivinor_nativeviews_RangeSeekBar_Ljava_lang_Number_Ljava_lang_Number_;
            }

            static void n_OnRangeSeekBarValuesChanged_Lcom_mivinor_nativeviews_RangeSeekBar_Ljava_lang_Number_Ljava_lang_Number_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
            {
                // Java calls land here for managed implementations: listener, bar and both values
                // are wrapped from borrowed handles (DoNotTransfer), then the interface method on
                // the managed object runs.
                global::MiviNor.AndroidViews.RangeSeekBar.IOnRangeSeekBarChangeListener __this = global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar.IOnRangeSeekBarChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::MiviNor.AndroidViews.RangeSeekBar p0 = global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar> (native_p0, JniHandleOwnership.DoNotTransfer);
                global::Java.Lang.Object p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
                global::Java.Lang.Object p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p2, JniHandleOwnership.DoNotTransfer);
                __this.OnRangeSeekBarValuesChanged (p0, p1, p2);
            }
#pragma warning restore 0169

            /// <summary>
            /// Method ID cached per wrapper instance; IntPtr.Zero means it has not been resolved
            /// yet.
            /// </summary>
            IntPtr id_onRangeSeekBarValuesChanged_Lcom_mivinor_nativeviews_RangeSeekBar_Ljava_lang_Number_Ljava_lang_Number_;
            // Metadata.xml XPath method reference: path="/api/package[@name='com.mivinor.nativeviews']/interface[@name='RangeSeekBar.OnRangeSeekBarChangeListener']/method[@name='onRangeSeekBarValuesChanged' and count(parameter)=3 and parameter[1][@type='com.mivinor.nativeviews.RangeSeekBar&lt;T&gt;'] and parameter[2][@type='T'] and parameter[3][@type='T']]"
            public unsafe void OnRangeSeekBarValuesChanged (global::MiviNor.AndroidViews.RangeSeekBar p0, global::Java.Lang.Object p1, global::Java.Lang.Object p2)
            {
                // Resolved on first call against class_ref, then reused for every later call on
                // this wrapper.
                if (id_onRangeSeekBarValuesChanged_Lcom_mivinor_nativeviews_RangeSeekBar_Ljava_lang_Number_Ljava_lang_Number_ == IntPtr.Zero)
                    id_onRangeSeekBarValuesChanged_Lcom_mivinor_nativeviews_RangeSeekBar_Ljava_lang_Number_Ljava_lang_Number_ = JNIEnv.GetMethodID (class_ref, "onRangeSeekBarValuesChanged", "(Lcom/mivinor/nativeviews/RangeSeekBar;Ljava/lang/Number;Ljava/lang/Number;)V");
                // p1 and p2 get new local references deleted after the call, while p0 travels by
                // its own handle with no new reference.
                IntPtr native_p1 = JNIEnv.ToLocalJniHandle (p1);
                IntPtr native_p2 = JNIEnv.ToLocalJniHandle (p2);
                JValue* __args = stackalloc JValue [3];
                __args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new JValue (native_p1);
                __args [2] = new JValue (native_p2);
                // CallVoidMethod dispatches virtually on Handle with the cached ID, so the Java
                // object's own implementation runs.
                JNIEnv.CallVoidMethod  (Handle, id_onRangeSeekBarValuesChanged_Lcom_mivinor_nativeviews_RangeSeekBar_Ljava_lang_Number_Ljava_lang_Number_, __args);
                JNIEnv.DeleteLocalRef (native_p1);
                JNIEnv.DeleteLocalRef (native_p2);
            }

            /// <summary>
            /// Plain JniPeerMembers for the interface class, used by java_class_ref and
            /// ThresholdType.
            /// </summary>
            internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/mivinor/nativeviews/RangeSeekBar$OnRangeSeekBarChangeListener", typeof (IOnRangeSeekBarChangeListenerInvoker));
        }

        // Java-side listener whose callbacks are raised as a .NET event: the Register name is the
        // Java class tied to this managed type, and each onRangeSeekBarValuesChanged call from
        // Java arrives in the managed method below.
        [global::Android.Runtime.Register ("mono/com/mivinor/nativeviews/RangeSeekBar_OnRangeSeekBarChangeListenerImplementor")]
        internal sealed class IOnRangeSeekBarChangeListenerImplementor : global::Java.Lang.Object, IOnRangeSeekBarChangeListener {
            object sender;

            /// <summary>
            /// Creates the Java object through its no-argument constructor and then records sender,
            /// which is passed as the event sender, so subscribers receive that object rather than
            /// the implementor.
            /// </summary>
            public IOnRangeSeekBarChangeListenerImplementor (object sender) : base (
                global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/mivinor/nativeviews/RangeSeekBar_OnRangeSeekBarChangeListenerImplementor", "()V"),
                JniHandleOwnership.TransferLocalRef)
            {
                // Finishes the Java construction only after the base constructor has bound Handle.
                global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
                this.sender = sender;
            }

            public void OnRangeSeekBarValuesChanged (RangeSeekBar p0, Java.Lang.Object p1, Java.Lang.Object p2)
            {
                // Copies Handler to a local first, so a subscriber removed on another thread
                // between the null check and the call cannot null the delegate mid-invocation;
                // with no subscribers the callback does nothing.
                var __h = Handler;
                if (__h != null)
                    __h (sender, new RangeSeekBar.RangeSeekBarChangeEventArgs (p0, p1, p2));
            }

            internal static bool __IsEmpty (IOnRangeSeekBarChangeListenerImplementor value)
            {
                // True once Handler has no subscribers; value is dereferenced, so a null
                // implementor throws NullReferenceException.
                return value.Handler == null;
            }

            /// <summary>
            /// Multicast delegate field: += and -= add and remove subscribers, and removing the
            /// last one leaves it null.
            /// </summary>
            public System.EventHandler<RangeSeekBar.RangeSeekBarChangeEventArgs> Handler;
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.Thumb']"
        [Register ("com/mivinor/nativeviews/RangeSeekBar$Thumb", DoNotGenerateAcw=true)]
        public sealed class Thumb : global::Java.Lang.Enum {

            /// <summary>
            /// One of two constants, Max and Min, each read from the Java enum's static field on
            /// every access and owned by the returned wrapper.
            /// </summary>
            public static global::MiviNor.AndroidViews.RangeSeekBar.Thumb Max {
                // Metadata.xml XPath field reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.Thumb']/field[@name='MAX']"
                [Register ("MAX")]
                get {
                    return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar.Thumb> (_members.StaticFields.GetObjectValue ("MAX.Lcom/mivinor/nativeviews/RangeSeekBar$Thumb;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            public static global::MiviNor.AndroidViews.RangeSeekBar.Thumb Min {
                // Metadata.xml XPath field reference: path="/api/package[@name='com.mivinor.nativeviews']/class[@name='RangeSeekBar.Thumb']/field[@name='MIN']"
                [Register ("MIN")]
                get {
                    return global::Java.Lang.Object.GetObject<global::MiviNor.AndroidViews.RangeSeekBar.Thumb> (_members.StaticFields.GetObjectValue ("MIN.Lcom/mivinor/nativeviews/RangeSeekBar$Thumb;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Class handle of the Thumb enum, taken from Thumb's own member table.
            /// </summary>
            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Internal, so wrappers only come from existing Java enum instances handed over by the
            /// runtime.
            /// </summary>
            internal Thumb (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {}

            /// <summary>
            /// Member table for the Thumb enum class, used by both constant getters.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/mivinor/nativeviews/RangeSeekBar$Thumb", typeof (Thumb));
        }
    }
}
