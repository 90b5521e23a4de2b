/*
 * Presents user-info items in a hierarchical drop-down. Each item's text comes from UserName and
 * its display text from DisplayText, and items never show an image. ShowsApplyButton is false, so
 * DropDownHelper hides its apply button for this adapter.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.Common;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.UI.Droid.Infrastructure
{
    internal class DropDownListJaldetiaUserAdapter:DropDownListHierarchicalAdapter<IJaldetiaUserInfoExt>
    {
        /// <summary>
        /// Constructor used when the runtime wraps an existing Java object in a managed peer.
        /// </summary>
        public DropDownListJaldetiaUserAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public DropDownListJaldetiaUserAdapter()
        {
        }

        protected override string GetItemText(ISelectableObject<IJaldetiaUserInfoExt> item)
        {
            return item.ObjectData.UserName;
        }

        protected override bool ItemHasImage(ISelectableObject<IJaldetiaUserInfoExt> item)
        {
            return false;
        }

        protected override string GetItemImagePath(ISelectableObject<IJaldetiaUserInfoExt> item)
        {
            return null;
        }

        protected override string GetItemDisplayText(ISelectableObject<IJaldetiaUserInfoExt> item)
        {
            return item.ObjectData.DisplayText;
        }

        public override bool ShowsApplyButton => false;
    }
}
