/*
 * A FrameLayout that takes touch events away from its children over chosen areas. When the base
 * layout does not already intercept, a touch inside the bounds of any view in ChildrenToIntercept
 * is intercepted. If the touch also falls inside a view in ChildrenToAllow, it is passed through
 * to the children instead. Callers fill both collections; with ChildrenToIntercept empty, only the
 * base behaviour applies.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MiviNor.UI.Droid.Infrastructure
{
    /// <summary>
    /// Registers the Java class name so the layout can be named in XML layouts.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("mivinor.ui.droid.infrastructure.InterceptingFrameLayout")]
    public class InterceptingFrameLayout : FrameLayout
    {
        private readonly ICollection<View> _childrenToIntercept = new Collection<View>();
        private readonly ICollection<View> _childrenToAllow = new Collection<View>();

        protected InterceptingFrameLayout(IntPtr javaReference, JniHandleOwnership transfer)
                : base(javaReference, transfer)
        {
        }

        public InterceptingFrameLayout(Context context) : base(context)
        {
        }

        public InterceptingFrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public InterceptingFrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public InterceptingFrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public ICollection<View> ChildrenToIntercept => _childrenToIntercept;

        public ICollection<View> ChildrenToAllow => _childrenToAllow;

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (base.OnInterceptTouchEvent(ev))
            {
                return true;
            }
            // Touch coordinates are truncated to whole pixels and compared with the bounds
            // GetChildBounds gives for each listed view.
            var x = (int)ev.GetX();
            var y = (int)ev.GetY();
            foreach (var child in _childrenToIntercept)
            {
                if (this.GetChildBounds(child).Contains(x, y))
                {
                    // ChildrenToAllow is only checked after an intercept hit. For example, a touch
                    // at (50,40) inside an intercepting view at (0,0,100,100) and an allowed view
                    // at (40,30,60,50) returns false, while a touch at (10,10) returns true.
                    foreach (var inner in _childrenToAllow)
                    {
                        if (this.GetChildBounds(inner).Contains(x, y))
                        {
                            return false;
                        }
                    }
                    return true;
                }                
            }
            return false;
        }
    }
}
