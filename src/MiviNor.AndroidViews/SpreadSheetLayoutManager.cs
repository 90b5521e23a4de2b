/*
 * Lays out a RecyclerView's children as a grid. Each run of consecutive adapter positions forms
 * one row, each column is as wide as its widest measured cell, and each row is either a fixed
 * height or as tall as its tallest cell. OnMeasure fills _naturalWidths, gets _columnWidths from
 * FitColumns and then fills _rowHeights. OnLayoutChildren, FindRowAtY and RowVisibleRects read
 * only those arrays, so they depend on a measure pass having run first. After Pair, each manager's
 * FitColumns uses the larger natural width of the two grids, and a change in widths asks the
 * partner RecyclerView for a new layout. Settings such as StretchColumn, DefaultRowHeight and
 * GridHelper are read and written on the Java peer, while sizes, the partner and the row
 * rectangles live in managed fields.
 */
using System;
using Android.Views;
using Java.Lang;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using System.Runtime.CompilerServices;

namespace MiviNor.AndroidViews
{
	/// <summary>
	/// DoNotGenerateAcw keeps the build from emitting a Java wrapper for this type, so the Java
	/// class of this name must already exist at run time. The grid itself is laid out here in
	/// managed code: GridHelper.ColumnCount consecutive adapter positions form a row, rows go top
	/// to bottom, each column as wide as its widest cell (in this grid or the paired one).
	/// </summary>
	[Register("com/mivinor/nativeviews/SpreadSheetLayoutManager", DoNotGenerateAcw = true)]
	public class SpreadSheetLayoutManager : RecyclerView.LayoutManager
	{
		/// <summary>
		/// Wraps a Java object that implements the GridAdapterHelper interface so managed code can
		/// call it. Each member looks up its Java method ID on first use and caches it in an
		/// instance field.
		/// </summary>
		[Register("com/mivinor/nativeviews/SpreadSheetLayoutManager$GridAdapterHelper", DoNotGenerateAcw = true)]
		internal class IGridAdapterHelperInvoker : global::Java.Lang.Object, IGridAdapterHelper
		{
			/// <summary>
			/// Global reference to the wrapped object's own Java class. It is created in the
			/// constructor and released in Dispose, and the method IDs are looked up against it.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Handle of the interface class itself, which Validate uses to reject objects that do
			/// not implement it.
			/// </summary>
			private static IntPtr java_class_ref
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override Java.Interop.JniPeerMembers JniPeerMembers
			{
				get { return _members; }
			}

			/// <summary>
			/// Returns the instance's concrete class rather than the interface class.
			/// </summary>
			protected override IntPtr ThresholdClass
			{
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType
			{
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Returns the existing managed peer for the handle or creates one; transfer decides
			/// whether this call takes over the passed JNI reference.
			/// </summary>
			public static MiviNor.AndroidViews.SpreadSheetLayoutManager.IGridAdapterHelper GetObject(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager.IGridAdapterHelper>(handle, transfer);
			}

			/// <summary>
			/// Runs inside the base constructor call, so a handle to an object of the wrong type
			/// throws InvalidCastException before any peer exists.
			/// </summary>
			static IntPtr Validate(IntPtr handle)
			{
				if (!Android.Runtime.JNIEnv.IsInstanceOf(handle, java_class_ref))
					throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
						Android.Runtime.JNIEnv.GetClassNameFromInstance(handle), "com.mivinor.nativeviews.SpreadSheetLayoutManager.GridAdapterHelper"));
				return handle;
			}

			protected override void Dispose(bool disposing)
			{
				// Deletes the global reference once and then zeroes it, so a repeated Dispose does
				// not delete it a second time.
				if (this.class_ref != IntPtr.Zero)
					Android.Runtime.JNIEnv.DeleteGlobalRef(this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose(disposing);
			}

			public IGridAdapterHelperInvoker(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base(Validate(handle), transfer)
			{
				// GetObjectClass returns a local reference that becomes invalid when the current
				// native frame returns. Promoting it to a global reference keeps it usable for
				// later method-ID lookups, and the local reference is deleted right away.
				IntPtr local_ref = Android.Runtime.JNIEnv.GetObjectClass(Handle);
				this.class_ref = Android.Runtime.JNIEnv.NewGlobalRef(local_ref);
				Android.Runtime.JNIEnv.DeleteLocalRef(local_ref);
			}

			/// <summary>
			/// Built once and shared by all instances. The Register attribute on the interface
			/// names GetGetColumnCountHandler, so Java calls of getColumnCount on a managed
			/// implementation arrive in n_GetColumnCount.
			/// </summary>
			static Delegate cb_getColumnCount;
			private static Delegate GetGetColumnCountHandler()
			{
				if (cb_getColumnCount == null)
					cb_getColumnCount = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetColumnCount);
				return cb_getColumnCount;
			}

			/// <summary>
			/// Entry point from Java: finds the managed object behind native__this without taking
			/// over its reference (DoNotTransfer) and forwards the call to its ColumnCount.
			/// </summary>
			private static int n_GetColumnCount(IntPtr jnienv, IntPtr native__this)
			{
				MiviNor.AndroidViews.SpreadSheetLayoutManager.IGridAdapterHelper __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager.IGridAdapterHelper>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return __this.ColumnCount;
			}

			IntPtr id_getColumnCount;
			public int ColumnCount
			{
				get
				{
					// The ID is looked up once per invoker and stays valid while class_ref keeps
					// the class loaded.
					if (id_getColumnCount == IntPtr.Zero)
						id_getColumnCount = Android.Runtime.JNIEnv.GetMethodID(class_ref, "getColumnCount", "()I");
					return Android.Runtime.JNIEnv.CallIntMethod(Handle, id_getColumnCount);
				}
			}

			static Delegate cb_hasNextCellForPreMeasuring;
			private static Delegate GetHasNextCellForPreMeasuringHandler()
			{
				if (cb_hasNextCellForPreMeasuring == null)
					cb_hasNextCellForPreMeasuring = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_HasNextCellForPreMeasuring);
				return cb_hasNextCellForPreMeasuring;
			}

			private static bool n_HasNextCellForPreMeasuring(IntPtr jnienv, IntPtr native__this)
			{
				MiviNor.AndroidViews.SpreadSheetLayoutManager.IGridAdapterHelper __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager.IGridAdapterHelper>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return __this.HasNextCellForPreMeasuring;
			}

			IntPtr id_hasNextCellForPreMeasuring;
			/// <summary>
			/// OnMeasure uses this as the loop condition after SetPreMeasureModeForColumn. Its loop
			/// binds another cell after each true answer and ends only when this returns false.
			/// </summary>
			public bool HasNextCellForPreMeasuring
			{
				get
				{
					if (id_hasNextCellForPreMeasuring == IntPtr.Zero)
						id_hasNextCellForPreMeasuring = Android.Runtime.JNIEnv.GetMethodID(class_ref, "hasNextCellForPreMeasuring", "()Z");
					return Android.Runtime.JNIEnv.CallBooleanMethod(Handle, id_hasNextCellForPreMeasuring);
				}
			}

			static Delegate cb_setPreMeasureModeForColumn_I;
			private static Delegate GetSetPreMeasureModeForColumn_IHandler()
			{
				if (cb_setPreMeasureModeForColumn_I == null)
					cb_setPreMeasureModeForColumn_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetPreMeasureModeForColumn_I);
				return cb_setPreMeasureModeForColumn_I;
			}

			private static void n_SetPreMeasureModeForColumn_I(IntPtr jnienv, IntPtr native__this, int p0)
			{
				MiviNor.AndroidViews.SpreadSheetLayoutManager.IGridAdapterHelper __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager.IGridAdapterHelper>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.SetPreMeasureModeForColumn(p0);
			}

			IntPtr id_setPreMeasureModeForColumn_I;
			/// <summary>
			/// OnMeasure passes a column index to start pre-measuring that column and -1 to end it.
			/// The single int travels in a one-element JValue array allocated on the stack.
			/// </summary>
			public unsafe void SetPreMeasureModeForColumn(int p0)
			{
				if (id_setPreMeasureModeForColumn_I == IntPtr.Zero)
					id_setPreMeasureModeForColumn_I = Android.Runtime.JNIEnv.GetMethodID(class_ref, "setPreMeasureModeForColumn", "(I)V");
				Android.Runtime.JValue* __args = stackalloc Android.Runtime.JValue[1];
				__args[0] = new Android.Runtime.JValue(p0);
				Android.Runtime.JNIEnv.CallVoidMethod(Handle, id_setPreMeasureModeForColumn_I, __args);
			}

			/// <summary>
			/// Ties the invoker to the Java interface name. ThresholdType and java_class_ref are
			/// read from it.
			/// </summary>
			internal static readonly Java.Interop.JniPeerMembers _members = new Java.Interop.JniPeerMembers("com/mivinor/nativeviews/SpreadSheetLayoutManager$GridAdapterHelper", typeof(IGridAdapterHelperInvoker));
		}

		/// <summary>
		/// The third Register argument names IGridAdapterHelperInvoker, the wrapper the runtime
		/// uses when a Java object of this interface reaches managed code.
		/// </summary>
		[Register("com/mivinor/nativeviews/SpreadSheetLayoutManager$GridAdapterHelper", "", "MiviNor.AndroidViews.SpreadSheetLayoutManager/IGridAdapterHelperInvoker")]
		public interface IGridAdapterHelper : global::System.IDisposable, global::Android.Runtime.IJavaObject
		{
			/// <summary>
			/// The number of columns, which OnMeasure reads once per pass and uses to split
			/// positions into rows and columns.
			/// </summary>
			int ColumnCount
			{
				[Register("getColumnCount", "()I", "GetGetColumnCountHandler:MiviNor.AndroidViews.SpreadSheetLayoutManager/IGridAdapterHelperInvoker, MiviNor.AndroidViews")]
				get;
			}

			bool HasNextCellForPreMeasuring
			{
				[Register("hasNextCellForPreMeasuring", "()Z", "GetHasNextCellForPreMeasuringHandler:MiviNor.AndroidViews.SpreadSheetLayoutManager/IGridAdapterHelperInvoker, MiviNor.AndroidViews")]
				get;
			}

			[Register("setPreMeasureModeForColumn", "(I)V", "GetSetPreMeasureModeForColumn_IHandler:MiviNor.AndroidViews.SpreadSheetLayoutManager/IGridAdapterHelperInvoker, MiviNor.AndroidViews")]
			void SetPreMeasureModeForColumn(int p0);

		}

		/// <summary>
		/// Managed view of the Java LayoutParams class. Column and Row read and write the Java
		/// instance fields through JNI on every access and keep no managed copy.
		/// </summary>
		[Register("com/mivinor/nativeviews/SpreadSheetLayoutManager$LayoutParams", DoNotGenerateAcw = true)]
		public class LayoutParams : RecyclerView.LayoutParams
		{
			[Register("column")]
			public int Column
			{
				get
				{
					return _members.InstanceFields.GetInt32Value("column.I", this);
				}
				set
				{
					_members.InstanceFields.SetValue("column.I", this, value);
				}
			}

			[Register("row")]
			public int Row
			{
				get
				{
					return _members.InstanceFields.GetInt32Value("row.I", this);
				}
				set
				{
					_members.InstanceFields.SetValue("row.I", this, value);
				}
			}

			internal static IntPtr class_ref
			{
				get
				{
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override Java.Interop.JniPeerMembers JniPeerMembers
			{
				get { return _members; }
			}

			protected override IntPtr ThresholdClass
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType
			{
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used by the runtime to wrap an existing Java object, so no Java constructor runs.
			/// </summary>
			protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

		[Register (".ctor", "(Lcom/mivinor/nativeviews/SpreadSheetLayoutManager;Landroid/view/ViewGroup$LayoutParams;)V", "")]
		public unsafe LayoutParams (MiviNor.AndroidViews.SpreadSheetLayoutManager __self, global::Android.Views.ViewGroup.LayoutParams p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The signature takes the declaring manager's class as its first parameter, the JNI
			// form in which an inner class constructor receives its outer instance.
			string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";Landroid/view/ViewGroup$LayoutParams;)V";
			// An object created from the Java side already has a handle at this point, so the Java
			// constructor is not run a second time.
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
			// A null manager or source LayoutParams is passed to Java as a null reference.
			__args [0] = new global::Java.Interop.JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// StartCreateInstance allocates the Java object and FinishCreateInstance runs the
			// chosen constructor on it. SetHandle between the two binds this managed object to it
			// and takes ownership of the local reference.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((global::System.Object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		[Register (".ctor", "(Lcom/mivinor/nativeviews/SpreadSheetLayoutManager;Landroid/view/ViewGroup$MarginLayoutParams;)V", "")]
		public unsafe LayoutParams (MiviNor.AndroidViews.SpreadSheetLayoutManager __self, global::Android.Views.ViewGroup.MarginLayoutParams p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";Landroid/view/ViewGroup$MarginLayoutParams;)V";
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
			__args [0] = new global::Java.Interop.JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((global::System.Object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		[Register (".ctor", "(Lcom/mivinor/nativeviews/SpreadSheetLayoutManager;II)V", "")]
		public unsafe LayoutParams (MiviNor.AndroidViews.SpreadSheetLayoutManager __self, int p1, int p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";II)V";
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
			__args [0] = new global::Java.Interop.JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue (p1);
			__args [2] = new global::Java.Interop.JniArgumentValue (p2);
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((global::System.Object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		[Register (".ctor", "(Lcom/mivinor/nativeviews/SpreadSheetLayoutManager;Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe LayoutParams (MiviNor.AndroidViews.SpreadSheetLayoutManager __self, global::Android.Content.Context p1, global::Android.Util.IAttributeSet p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";Landroid/content/Context;Landroid/util/AttributeSet;)V";
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
			__args [0] = new global::Java.Interop.JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new global::Java.Interop.JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((global::System.Object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

			/// <summary>
			/// Binds LayoutParams to its Java class. The field accessors and the constructor calls
			/// above are resolved through it.
			/// </summary>
			internal static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers ("com/mivinor/nativeviews/SpreadSheetLayoutManager$LayoutParams", typeof (LayoutParams));
		}

		internal static IntPtr class_ref
		{
			get
			{
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override Java.Interop.JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, names the Java class and managed type this binding stands
		/// for, which the runtime uses when dispatching calls on managed subclasses.
		/// </summary>
		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java manager without running a constructor.
		/// </summary>
		protected SpreadSheetLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register(".ctor", "()V", "")]
		public unsafe SpreadSheetLayoutManager() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Creates the Java object first, because the defaults below are written through Java
			// setters and need a live handle.
			var __r = _members.InstanceMethods.StartCreateInstance("()V", ((object)this).GetType(), null);
			SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance("()V", this, null);
			// -1 means no column stretches, since FitColumns requires a stretch index of 0 or
			// more.
			StretchColumn = -1;
			RowHeightFixed = true;
			// Converts 48 dp to pixels using the display density, falling back to a density of 1
			// when no application context or resources are available. For example, density 2.625
			// gives 126 px.
			DefaultRowHeight = (int)Math.Round(DefaultRowHeightDp * (Android.App.Application.Context?.Resources?.DisplayMetrics.Density ?? 1f));
		}

		const int DefaultRowHeightDp = 48;
		/// <summary>
		/// Partner set by Pair. FitColumns reads its natural widths, and OnMeasure asks it for a
		/// relayout.
		/// </summary>
		SpreadSheetLayoutManager _paired;
		/// <summary>
		/// May be null, in which case OnMeasure measures no extra cells.
		/// </summary>
		int[] _columnsToMeasure;
		/// <summary>
		/// Widest unconstrained cell width per column from the last OnMeasure. It starts empty, so
		/// a partner that has not measured yet contributes nothing.
		/// </summary>
		int[] _naturalWidths = new int[0];
		/// <summary>
		/// Final widths from FitColumns. Its length is the column count that OnLayoutChildren uses.
		/// </summary>
		int[] _columnWidths = new int[0];
		/// <summary>
		/// One height per full row from the last OnMeasure, walked by OnLayoutChildren and
		/// FindRowAtY.
		/// </summary>
		int[] _rowHeights = new int[0];
		/// <summary>
		/// Cleared and refilled on every OnLayoutChildren, and handed out as-is by RowVisibleRects.
		/// </summary>
		readonly SparseArray _rowRects = new SparseArray();

		/// <summary>
		/// Column widths come from every cell at its natural size and from the rows the adapter
		/// names for each column of ColumnsToMeasure; then the row heights at those widths.
		/// </summary>
		public override void OnMeasure(RecyclerView.Recycler recycler, RecyclerView.State state, int widthSpec, int heightSpec)
		{
			var rv = RecyclerView;
			var helper = GridHelper;
			// With no GridHelper the column count is 0, which skips both measuring loops and
			// leaves the width and height arrays empty.
			var columns = helper?.ColumnCount ?? 0;
			// An UNSPECIFIED spec lets each cell report the size it wants with no limit.
			var unspecified = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
			var natural = new int[columns];
			// Only children that are currently attached are measured here. A child's column is its
			// position modulo the column count, so with 4 columns position 10 is column 2.
			for (var i = 0; columns > 0 && i < rv.ChildCount; i++)
			{
				var child = rv.GetChildAt(i);
				child.Measure(unspecified, unspecified);
				var column = rv.GetChildAdapterPosition(child) % columns;
				natural[column] = Math.Max(natural[column], child.MeasuredWidth);
			}
			var adapter = rv.GetAdapter();
			foreach (var column in _columnsToMeasure ?? new int[0])
			{
				// The adapter rebinds position 'column' (row 0) to each row worth measuring in turn.
				for (helper?.SetPreMeasureModeForColumn(column); helper != null && helper.HasNextCellForPreMeasuring;)
				{
					// A new view holder is created for every cell measured here and is never
					// attached or recycled. Each one is bound to position 'column'.
					var holder = adapter.OnCreateViewHolder(rv, adapter.GetItemViewType(column));
					adapter.OnBindViewHolder(holder, column);
					holder.ItemView.Measure(unspecified, unspecified);
					natural[column] = Math.Max(natural[column], holder.ItemView.MeasuredWidth);
				}
				// -1 ends pre-measure mode on the helper before the next column or the row pass.
				helper?.SetPreMeasureModeForColumn(-1);
			}
			_naturalWidths = natural;

			// -1 tells FitColumns there is no width limit. Otherwise the spec size minus
			// horizontal padding is used, so 1080 with 16 px padding on each side gives 1048.
			var available = View.MeasureSpec.GetMode(widthSpec) == MeasureSpecMode.Unspecified ? -1 : View.MeasureSpec.GetSize(widthSpec) - rv.PaddingLeft - rv.PaddingRight;
			var widths = FitColumns(available);
			// If the partner's widths differ, it is asked to lay out again so its FitColumns picks
			// up this grid's natural widths. Equal widths make no request, so two grids that agree
			// do not keep requesting layouts of each other.
			if (_paired?.RecyclerView != null && !System.Linq.Enumerable.SequenceEqual(widths, _paired._columnWidths))
				_paired.RecyclerView.RequestLayout();
			_columnWidths = widths;

			// Integer division drops a trailing partial row. For example, 10 items in 4 columns
			// give 2 rows, and positions 8 and 9 are then skipped here and in OnLayoutChildren.
			_rowHeights = new int[columns == 0 ? 0 : (rv.GetAdapter()?.ItemCount ?? 0) / columns];
			for (var i = 0; columns > 0 && i < rv.ChildCount; i++)
			{
				var child = rv.GetChildAt(i);
				var position = rv.GetChildAdapterPosition(child);
				// Skips children with no adapter position (negative) and children beyond the last
				// full row.
				if (position < 0 || position / columns >= _rowHeights.Length)
					continue;
				// Measures each child again at its column's final width, so wrapping content
				// reports the height it needs at that width.
				child.Measure(View.MeasureSpec.MakeMeasureSpec(widths[position % columns], MeasureSpecMode.Exactly), unspecified);
				// With RowHeightFixed every row gets DefaultRowHeight whatever its content;
				// otherwise the tallest attached child wins. A row with no attached child stays at
				// 0.
				_rowHeights[position / columns] = RowHeightFixed ? DefaultRowHeight : Math.Max(_rowHeights[position / columns], child.MeasuredHeight);
			}
			var width = 0;
			foreach (var w in widths)
				width += w;
			var height = 0;
			foreach (var h in _rowHeights)
				height += h;
			// ResolveSize reconciles the content plus padding with the spec: EXACTLY takes the
			// spec size, AT_MOST the smaller of the two, and UNSPECIFIED the content size.
			SetMeasuredDimension(View.ResolveSize(width + rv.PaddingLeft + rv.PaddingRight, widthSpec), View.ResolveSize(height + rv.PaddingTop + rv.PaddingBottom, heightSpec));
		}

		/// <summary>
		/// The wider natural width of this grid and the paired one, at most ColumnMaxWidths; the
		/// StretchColumn takes the width left over, or gives it back when SquashStretchedColumn.
		/// </summary>
		int[] FitColumns(int available)
		{
			// Works on a clone so that raising or capping widths here leaves _naturalWidths
			// unchanged, because the partner also reads that array.
			var widths = (int[])_naturalWidths.Clone();
			var maxWidths = ColumnMaxWidths;
			var used = 0;
			for (var c = 0; c < widths.Length; c++)
			{
				// The partner's widths only count for columns it has measured, so the result
				// always has this grid's column count.
				if (_paired != null && c < _paired._naturalWidths.Length)
					widths[c] = Math.Max(widths[c], _paired._naturalWidths[c]);
				if (maxWidths != null)
					widths[c] = Math.Min(widths[c], maxWidths.Get(c, int.MaxValue));
				used += widths[c];
			}
			var stretch = StretchColumn;
			// Stretching needs a width limit and a stretch index in range. Spare width is always
			// added; excess width is removed only with SquashStretchedColumn, and never below 0.
			// For example, widths 100, 200, 150 with stretch column 1 become 250 at available 500,
			// and 150 at available 400 with squash.
			if (available >= 0 && stretch >= 0 && stretch < widths.Length && (available > used || SquashStretchedColumn))
				widths[stretch] = Math.Max(0, widths[stretch] + available - used);
			return widths;
		}

		/// <summary>
		/// Places each cell at its row and column and keeps the bounds of every row for
		/// RowVisibleRects and FindRowAtY.
		/// </summary>
		public override void OnLayoutChildren(RecyclerView.Recycler recycler, RecyclerView.State state)
		{
			var rv = RecyclerView;
			// Takes the column count from the last measured widths rather than from GridHelper, so
			// layout and measure agree.
			var columns = _columnWidths.Length;
			// Holds columns+1 edges, where left[c] and left[c+1] bound column c. For example,
			// padding 8 and widths 100, 50 give 8, 108, 158.
			var left = new int[columns + 1];
			left[0] = rv.PaddingLeft;
			for (var c = 0; c < columns; c++)
				left[c + 1] = left[c] + _columnWidths[c];
			var top = new int[_rowHeights.Length + 1];
			top[0] = rv.PaddingTop;
			// Each row rect spans the full grid width, from left[0] to left[columns].
			_rowRects.Clear();
			for (var r = 0; r < _rowHeights.Length; r++)
			{
				top[r + 1] = top[r] + _rowHeights[r];
				_rowRects.Put(r, new Android.Graphics.Rect(left[0], top[r], left[columns], top[r + 1]));
			}
			for (var i = 0; i < rv.ChildCount; i++)
			{
				var child = rv.GetChildAt(i);
				var position = rv.GetChildAdapterPosition(child);
				// Children without a position, or beyond the measured rows, are not placed in this
				// pass.
				if (columns == 0 || position < 0 || position / columns >= _rowHeights.Length)
					continue;
				int row = position / columns, column = position % columns;
				// Measures EXACTLY at the cell size so the child fills its cell even when its own
				// measured height differs from the row height.
				child.Measure(View.MeasureSpec.MakeMeasureSpec(_columnWidths[column], MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(_rowHeights[row], MeasureSpecMode.Exactly));
				child.Layout(left[column], top[row], left[column + 1], top[row + 1]);
			}
		}

		/// <summary>
		/// Connector named by the getter's Register attribute. It supplies the delegate through
		/// which Java calls of getColumnMaxWidths reach the managed property.
		/// </summary>
		static Delegate cb_getColumnMaxWidths;
		private static Delegate GetGetColumnMaxWidthsHandler()
		{
			if (cb_getColumnMaxWidths == null)
				cb_getColumnMaxWidths = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetColumnMaxWidths);
			return cb_getColumnMaxWidths;
		}

		private static IntPtr n_GetColumnMaxWidths(IntPtr jnienv, IntPtr native__this)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the property's value to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle( __this.ColumnMaxWidths);
		}

		static Delegate cb_setColumnMaxWidths_Landroid_util_SparseIntArray_;
		private static Delegate GetSetColumnMaxWidths_Landroid_util_SparseIntArray_Handler()
		{
			if (cb_setColumnMaxWidths_Landroid_util_SparseIntArray_ == null)
				cb_setColumnMaxWidths_Landroid_util_SparseIntArray_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetColumnMaxWidths_Landroid_util_SparseIntArray_);
			return cb_setColumnMaxWidths_Landroid_util_SparseIntArray_;
		}

		private static void n_SetColumnMaxWidths_Landroid_util_SparseIntArray_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Util.SparseIntArray p0 = global::Java.Lang.Object.GetObject<global::Android.Util.SparseIntArray>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ColumnMaxWidths = p0;
		}

		/// <summary>
		/// Maps a column index to a maximum width in pixels, stored on the Java side. FitColumns
		/// reads it through this getter on every call, and null means no caps.
		/// </summary>
		public virtual unsafe SparseIntArray ColumnMaxWidths
		{
			[Register("getColumnMaxWidths", "()Landroid/util/SparseIntArray;", "GetGetColumnMaxWidthsHandler")]
			get
			{
				const string __id = "getColumnMaxWidths.()Landroid/util/SparseIntArray;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
				// TransferLocalRef lets the wrapper take over the local reference returned by the
				// call.
				return global::Java.Lang.Object.GetObject<SparseIntArray>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setColumnMaxWidths", "(Landroid/util/SparseIntArray;)V", "GetSetColumnMaxWidths_Landroid_util_SparseIntArray_Handler")]
			set
			{
				const string __id = "setColumnMaxWidths.(Landroid/util/SparseIntArray;)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
				// A null value reaches Java as a null reference.
				__args[0] = new global::Java.Interop.JniArgumentValue(value == null ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
		}

		static Delegate cb_getDefaultRowHeight;
		private static Delegate GetGetDefaultRowHeightHandler()
		{
			if (cb_getDefaultRowHeight == null)
				cb_getDefaultRowHeight = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetDefaultRowHeight);
			return cb_getDefaultRowHeight;
		}

		private static int n_GetDefaultRowHeight(IntPtr jnienv, IntPtr native__this)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DefaultRowHeight;
		}

		static Delegate cb_setDefaultRowHeight_I;
		private static Delegate GetSetDefaultRowHeight_IHandler()
		{
			if (cb_setDefaultRowHeight_I == null)
				cb_setDefaultRowHeight_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetDefaultRowHeight_I);
			return cb_setDefaultRowHeight_I;
		}

		private static void n_SetDefaultRowHeight_I(IntPtr jnienv, IntPtr native__this, int p0)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DefaultRowHeight = p0;
		}

		/// <summary>
		/// The pixel height every row gets while RowHeightFixed is true. The constructor sets it
		/// from 48 dp.
		/// </summary>
		public virtual unsafe int DefaultRowHeight
		{
			[Register("getDefaultRowHeight", "()I", "GetGetDefaultRowHeightHandler")]
			get
			{
				const string __id = "getDefaultRowHeight.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
			}
			[Register("setDefaultRowHeight", "(I)V", "GetSetDefaultRowHeight_IHandler")]
			set
			{
				const string __id = "setDefaultRowHeight.(I)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
				__args[0] = new global::Java.Interop.JniArgumentValue(value);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
		}

		static Delegate cb_getGridHelper;
		private static Delegate GetGetGridHelperHandler()
		{
			if (cb_getGridHelper == null)
				cb_getGridHelper = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetGridHelper);
			return cb_getGridHelper;
		}

		private static IntPtr n_GetGridHelper(IntPtr jnienv, IntPtr native__this)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle( __this.GridHelper);
		}

		static Delegate cb_setGridHelper_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_GridAdapterHelper_;
		private static Delegate GetSetGridHelper_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_GridAdapterHelper_Handler()
		{
			if (cb_setGridHelper_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_GridAdapterHelper_ == null)
				cb_setGridHelper_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_GridAdapterHelper_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetGridHelper_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_GridAdapterHelper_);
			return cb_setGridHelper_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_GridAdapterHelper_;
		}

		private static void n_SetGridHelper_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_GridAdapterHelper_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			MiviNor.AndroidViews.SpreadSheetLayoutManager.IGridAdapterHelper p0 = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager.IGridAdapterHelper>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.GridHelper = p0;
		}

		/// <summary>
		/// Supplies the column count and the pre-measuring of cells. OnMeasure reads it once per
		/// pass, and while it is null the grid has no columns and no rows.
		/// </summary>
		public virtual unsafe SpreadSheetLayoutManager.IGridAdapterHelper GridHelper
		{
			[Register("getGridHelper", "()Lcom/mivinor/nativeviews/SpreadSheetLayoutManager$GridAdapterHelper;", "GetGetGridHelperHandler")]
			get
			{
				const string __id = "getGridHelper.()Lcom/mivinor/nativeviews/SpreadSheetLayoutManager$GridAdapterHelper;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
				return global::Java.Lang.Object.GetObject<SpreadSheetLayoutManager.IGridAdapterHelper>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setGridHelper", "(Lcom/mivinor/nativeviews/SpreadSheetLayoutManager$GridAdapterHelper;)V", "GetSetGridHelper_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_GridAdapterHelper_Handler")]
			set
			{
				const string __id = "setGridHelper.(Lcom/mivinor/nativeviews/SpreadSheetLayoutManager$GridAdapterHelper;)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
				__args[0] = new global::Java.Interop.JniArgumentValue(value == null ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
		}

		static Delegate cb_isRowHeightFixed;
		private static Delegate GetIsRowHeightFixedHandler()
		{
			if (cb_isRowHeightFixed == null)
				cb_isRowHeightFixed = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_IsRowHeightFixed);
			return cb_isRowHeightFixed;
		}

		private static bool n_IsRowHeightFixed(IntPtr jnienv, IntPtr native__this)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RowHeightFixed;
		}

		static Delegate cb_setRowHeightFixed_Z;
		private static Delegate GetSetRowHeightFixed_ZHandler()
		{
			if (cb_setRowHeightFixed_Z == null)
				cb_setRowHeightFixed_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_SetRowHeightFixed_Z);
			return cb_setRowHeightFixed_Z;
		}

		private static void n_SetRowHeightFixed_Z(IntPtr jnienv, IntPtr native__this, bool p0)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RowHeightFixed = p0;
		}

		/// <summary>
		/// Set to true by the constructor. When false, OnMeasure sizes each row by its tallest
		/// attached child.
		/// </summary>
		public virtual unsafe bool RowHeightFixed
		{
			[Register("isRowHeightFixed", "()Z", "GetIsRowHeightFixedHandler")]
			get
			{
				const string __id = "isRowHeightFixed.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
			}
			[Register("setRowHeightFixed", "(Z)V", "GetSetRowHeightFixed_ZHandler")]
			set
			{
				const string __id = "setRowHeightFixed.(Z)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
				__args[0] = new global::Java.Interop.JniArgumentValue(value);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
		}

		static Delegate cb_getRowVisibleRects;
		private static Delegate GetGetRowVisibleRectsHandler()
		{
			if (cb_getRowVisibleRects == null)
				cb_getRowVisibleRects = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetRowVisibleRects);
			return cb_getRowVisibleRects;
		}

		private static IntPtr n_GetRowVisibleRects(IntPtr jnienv, IntPtr native__this)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle( __this.RowVisibleRects);
		}

		/// <summary>
		/// Row index to the Rect the row took at the last layout. Read-only: only the layout
		/// changes it.
		/// </summary>
		public virtual unsafe SparseArray RowVisibleRects
		{
			[Register("getRowVisibleRects", "()Landroid/util/SparseArray;", "GetGetRowVisibleRectsHandler")]
			get
			{
				// Returns the same SparseArray instance every time, so a caller holding it sees it
				// cleared and refilled at the next layout.
				return _rowRects;
			}
		}

		static Delegate cb_getSquashStretchedColumn;
		private static Delegate GetGetSquashStretchedColumnHandler()
		{
			if (cb_getSquashStretchedColumn == null)
				cb_getSquashStretchedColumn = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_GetSquashStretchedColumn);
			return cb_getSquashStretchedColumn;
		}

		private static bool n_GetSquashStretchedColumn(IntPtr jnienv, IntPtr native__this)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SquashStretchedColumn;
		}

		static Delegate cb_setSquashStretchedColumn_Z;
		private static Delegate GetSetSquashStretchedColumn_ZHandler()
		{
			if (cb_setSquashStretchedColumn_Z == null)
				cb_setSquashStretchedColumn_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_SetSquashStretchedColumn_Z);
			return cb_setSquashStretchedColumn_Z;
		}

		private static void n_SetSquashStretchedColumn_Z(IntPtr jnienv, IntPtr native__this, bool p0)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SquashStretchedColumn = p0;
		}

		/// <summary>
		/// When false, the stretch column keeps its capped natural width when the columns overflow
		/// the available width. When true, it gives up the overflow, down to 0.
		/// </summary>
		public virtual unsafe bool SquashStretchedColumn
		{
			[Register("getSquashStretchedColumn", "()Z", "GetGetSquashStretchedColumnHandler")]
			get
			{
				const string __id = "getSquashStretchedColumn.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
			}
			[Register("setSquashStretchedColumn", "(Z)V", "GetSetSquashStretchedColumn_ZHandler")]
			set
			{
				const string __id = "setSquashStretchedColumn.(Z)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
				__args[0] = new global::Java.Interop.JniArgumentValue(value);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
		}

		static Delegate cb_getStretchColumn;
		private static Delegate GetGetStretchColumnHandler()
		{
			if (cb_getStretchColumn == null)
				cb_getStretchColumn = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetStretchColumn);
			return cb_getStretchColumn;
		}

		private static int n_GetStretchColumn(IntPtr jnienv, IntPtr native__this)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StretchColumn;
		}

		static Delegate cb_setStretchColumn_I;
		private static Delegate GetSetStretchColumn_IHandler()
		{
			if (cb_setStretchColumn_I == null)
				cb_setStretchColumn_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetStretchColumn_I);
			return cb_setStretchColumn_I;
		}

		private static void n_SetStretchColumn_I(IntPtr jnienv, IntPtr native__this, int p0)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StretchColumn = p0;
		}

		/// <summary>
		/// Index of the column that takes or gives back spare width in FitColumns. A value below 0,
		/// or at or above the column count, leaves all widths as measured.
		/// </summary>
		public virtual unsafe int StretchColumn
		{
			[Register("getStretchColumn", "()I", "GetGetStretchColumnHandler")]
			get
			{
				const string __id = "getStretchColumn.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
			}
			[Register("setStretchColumn", "(I)V", "GetSetStretchColumn_IHandler")]
			set
			{
				const string __id = "setStretchColumn.(I)V";
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
				__args[0] = new global::Java.Interop.JniArgumentValue(value);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
		}

		static Delegate cb_findRowAtY_FZ;
		private static Delegate GetFindRowAtY_FZHandler()
		{
			if (cb_findRowAtY_FZ == null)
				cb_findRowAtY_FZ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, float, bool, int>)n_FindRowAtY_FZ);
			return cb_findRowAtY_FZ;
		}

		private static int n_FindRowAtY_FZ(IntPtr jnienv, IntPtr native__this, float p0, bool p1)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FindRowAtY(p0, p1);
		}

		/// <summary>
		/// The row at p0 (pixels from the top of the RecyclerView), or -1 outside the rows. With
		/// p1 (between rows) the lower half of a row gives the row after it.
		/// </summary>
		[Register("findRowAtY", "(FZ)I", "GetFindRowAtY_FZHandler")]
		public virtual unsafe int FindRowAtY(float p0, bool p1)
		{
			// Starts at the top padding, the same origin as top[0] in OnLayoutChildren, and adds
			// each row's height in turn.
			float top = RecyclerView?.PaddingTop ?? 0;
			for (var row = 0; row < _rowHeights.Length; top += _rowHeights[row++])
			{
				if (p0 >= top && p0 < top + _rowHeights[row])
					return p1 && p0 >= top + _rowHeights[row] / 2f ? row + 1 : row;
			}
			// Returned above the first row, below the last row, or when no rows have been
			// measured.
			return -1;
		}

		static Delegate cb_generateDefaultLayoutParams;
		private static Delegate GetGenerateDefaultLayoutParamsHandler()
		{
			if (cb_generateDefaultLayoutParams == null)
				cb_generateDefaultLayoutParams = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GenerateDefaultLayoutParams);
			return cb_generateDefaultLayoutParams;
		}

		private static IntPtr n_GenerateDefaultLayoutParams(IntPtr jnienv, IntPtr native__this)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle( __this.GenerateDefaultLayoutParams());
		}

		/// <summary>
		/// Cells wrap their content; the layout sizes them to their column and row.
		/// </summary>
		[Register("generateDefaultLayoutParams", "()Landroid/support/v7/widget/RecyclerView$LayoutParams;", "GetGenerateDefaultLayoutParamsHandler")]
		public override unsafe global::Android.Support.V7.Widget.RecyclerView.LayoutParams GenerateDefaultLayoutParams()
		{
			// Returns plain RecyclerView.LayoutParams, not the nested LayoutParams type, so no Row
			// or Column is set here.
			return new RecyclerView.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
		}

		static Delegate cb_getColumnsToMeasure;
		private static Delegate GetGetColumnsToMeasureHandler()
		{
			if (cb_getColumnsToMeasure == null)
				cb_getColumnsToMeasure = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetColumnsToMeasure);
			return cb_getColumnsToMeasure;
		}

		private static IntPtr n_GetColumnsToMeasure(IntPtr jnienv, IntPtr native__this)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewArray copies the managed array into a new Java int array for the caller.
			return JNIEnv.NewArray( __this.GetColumnsToMeasure());
		}

		[Register("getColumnsToMeasure", "()[I", "GetGetColumnsToMeasureHandler")]
		public virtual unsafe int[] GetColumnsToMeasure()
		{
			// Returns the stored array itself, so a managed caller that changes it changes what
			// the next OnMeasure pre-measures.
			return _columnsToMeasure;
		}

		static Delegate cb_listChanged;
		private static Delegate GetListChangedHandler()
		{
			if (cb_listChanged == null)
				cb_listChanged = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_ListChanged);
			return cb_listChanged;
		}

		private static void n_ListChanged(IntPtr jnienv, IntPtr native__this)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ListChanged();
		}

		/// <summary>
		/// The cells changed: the columns and rows are measured again.
		/// </summary>
		[Register("listChanged", "()V", "GetListChangedHandler")]
		public virtual unsafe void ListChanged()
		{
			// RequestLayout schedules a new measure and layout, which rebuilds the widths, heights
			// and row rects. Nothing happens while the manager is not attached to a RecyclerView.
			RecyclerView?.RequestLayout();
		}

		static Delegate cb_pair_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_;
		private static Delegate GetPair_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_Handler()
		{
			if (cb_pair_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_ == null)
				cb_pair_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_Pair_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_);
			return cb_pair_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_;
		}

		private static void n_Pair_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			MiviNor.AndroidViews.SpreadSheetLayoutManager p0 = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Pair(p0);
		}

		/// <summary>
		/// Links this manager with another one so the two grids share their column widths.
		/// </summary>
		[Register("pair", "(Lcom/mivinor/nativeviews/SpreadSheetLayoutManager;)V", "GetPair_Lcom_mivinor_nativeviews_SpreadSheetLayoutManager_Handler")]
		public virtual unsafe void Pair(MiviNor.AndroidViews.SpreadSheetLayoutManager p0)
		{
			// Links both sides. Passing null clears only this side, so a former partner still
			// points here.
			_paired = p0;
			if (p0 != null)
				p0._paired = this;
		}

		static Delegate cb_setColumnsToMeasure_arrayI;
		private static Delegate GetSetColumnsToMeasure_arrayIHandler()
		{
			if (cb_setColumnsToMeasure_arrayI == null)
				cb_setColumnsToMeasure_arrayI = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetColumnsToMeasure_arrayI);
			return cb_setColumnsToMeasure_arrayI;
		}

		private static void n_SetColumnsToMeasure_arrayI(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MiviNor.AndroidViews.SpreadSheetLayoutManager __this = global::Java.Lang.Object.GetObject<MiviNor.AndroidViews.SpreadSheetLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray produces a managed copy of the Java array, and the copy is written back
			// after the call. The manager keeps that managed copy, so later writes to the Java
			// array do not affect it.
			int[] p0 = (int[])JNIEnv.GetArray(native_p0, JniHandleOwnership.DoNotTransfer, typeof(int));
			__this.SetColumnsToMeasure(p0);
			if (p0 != null)
				JNIEnv.CopyArray(p0, native_p0);
		}

		/// <summary>
		/// The columns whose width is also measured over the rows the adapter names for them.
		/// </summary>
		[Register("setColumnsToMeasure", "([I)V", "GetSetColumnsToMeasure_arrayIHandler")]
		public virtual unsafe void SetColumnsToMeasure(int[] p0)
		{
			// Stored as given. Null turns the pre-measure loop in OnMeasure off.
			_columnsToMeasure = p0;
		}

		/// <summary>
		/// Binds this type to the Java class named in Register. Every InvokeVirtual call above
		/// resolves its method through it by a name-plus-signature key.
		/// </summary>
		internal static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers("com/mivinor/nativeviews/SpreadSheetLayoutManager", typeof(SpreadSheetLayoutManager));
	}
}
