/*
 * Callbacks that receive a SpreadSheetRow on press, click and long click, plus a query on whether
 * that row accepts a long click.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using MiviNor.CommonMobile.Presenters.ProductView;
using Object = Java.Lang.Object;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
    internal interface IRowEventsCallback
    {
        void RowPressed(SpreadSheetRow row);
        bool RowLongClickable(SpreadSheetRow row);
        void RowLongClicked(SpreadSheetRow row);
        void RowClicked(SpreadSheetRow row);
    }
}
