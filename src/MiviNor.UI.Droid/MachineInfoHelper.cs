/*
 * Turns machine information groups into TableRow views for a table layout. The rows are produced
 * lazily by an iterator, so views are created while the caller enumerates, and each new
 * enumeration builds new views.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MiviNor.UI.Droid.Extensions;
using MiviNor.UI.Droid.Infrastructure;
using MiviNor.MobilePresenters.Presenters.Jobs;
using static Android.Graphics.TypefaceStyle;

namespace MiviNor.UI.Droid
{
    internal static class MachineInfoHelper
    {
        public static IEnumerable<View> GetInfoViews(IEnumerable<MachineInfoItem> informations, Context context)
        {
            foreach (var informationItem in informations)
            {
                // Groups with an empty or null title get no heading row; their property rows
                // follow directly.
                if (!string.IsNullOrEmpty(informationItem.Title))
                {
                    var titleRow = new TableRow(context);

                    titleRow.AddView(new TextView(context)
                    {
                        Text = informationItem.Title,
                        Typeface = Android.Graphics.Typeface.DefaultFromStyle(Bold),
                        LayoutParameters = new TableRow.LayoutParams
                        {
                            Column = 0,
                            Width = 0,
                            Weight = 1,
                            Height = ViewGroup.LayoutParams.WrapContent,
                            TopMargin = ViewHelper.DpToPx(10),
                            BottomMargin = ViewHelper.DpToPx(5)
                        }
                    });

                    yield return titleRow;
                }
                foreach (var property in informationItem.Properties)
                {
                    var keyValueRow = new TableRow(context);
                    keyValueRow.AddView(new TextView(context)
                    {
                        Text = property.Name,
                        LayoutParameters = new TableRow.LayoutParams
                        {
                            Column = 0,
                            Width = 0,
                            Weight = 3,
                            Height = ViewGroup.LayoutParams.WrapContent,
                        }
                    });
                    keyValueRow.AddView(new TextView(context)
                    {
                        Text = property.Value,
                        LayoutParameters = new TableRow.LayoutParams
                        {
                            Column = 1,
                            Width = 0,
                            Weight = string.IsNullOrEmpty(property.Units) ? 2 : 1,
                            Height = ViewGroup.LayoutParams.WrapContent,
                            Gravity = GravityFlags.Bottom,
                        }
                    });
                    if (!string.IsNullOrEmpty(property.Units))
                    {
                        keyValueRow.AddView(new TextView(context)
                        {
                            Text = property.Units,
                            LayoutParameters = new TableRow.LayoutParams
                            {
                                Column = 1,
                                Width = 0,
                                Weight = 1,
                                Height = ViewGroup.LayoutParams.WrapContent,
                                Gravity = GravityFlags.Bottom,
                            }
                        });

                    }

                    yield return keyValueRow;
                }
            }
        }
    }
}
