/*
 * A switch that, when pressed while disabled, shows its DisableReason text as a tooltip to its
 * left. The touch is still passed on to the normal switch handling.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.CommonMobile.Helpers;

namespace MiviNor.UI.Droid.Infrastructure
{
    [Register("mivinor.ui.droid.infrastructure.SwitchWithDisableReason")]
    public class SwitchWithDisableReason : Switch
    {
        protected SwitchWithDisableReason(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SwitchWithDisableReason(Context context) : base(context)
        {
        }

        public SwitchWithDisableReason(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SwitchWithDisableReason(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public SwitchWithDisableReason(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }
       
        public string DisableReason { get; set; }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Only the Down that starts a touch shows the tooltip, so each press shows it once; a
            // null or empty reason shows nothing.
            if (!Enabled && !string.IsNullOrEmpty(DisableReason) && e.ActionMasked == MotionEventActions.Down)
            {
                TooltipHelper.ShowTooltip(DisableReason, this, GravityFlags.Left, -1).AndDoNothing();
            }

            return base.OnTouchEvent(e);
        }
    }
}
