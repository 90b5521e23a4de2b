/*
 * Two contracts for drop-down lists. IDropDownAdapter exposes string-keyed top buttons, a settable
 * filter string, readiness and a desired size for a ListView, hands out a spinner adapter and
 * raises SelectionMade. IDropDownListAdapterBase reports editbox, apply-button and multiselect
 * support and the selected index.
 */
using System.Collections.Generic;
using Android.Widget;
using System.Threading.Tasks;
using Android.Runtime;
using System.Windows.Input;
using System;
using System.Drawing;
using System.Windows;

namespace MiviNor.UI.Droid.Infrastructure
{
    public interface IDropDownAdapter
    {
        Dictionary<string, ICommand> TopButtons { get; }
        bool ShowsEditbox { get; }
        bool IsReady { get; }

        String FilterString { get; set; }

        void LoadAndRun(Action<Task> afterLoad);
        Size GetDesiredSize(ListView parent);
        ISpinnerAdapter GetCombinedViewAdapter();
        event EventHandler SelectionMade;
    }

    public interface IDropDownListAdapterBase
    {
        bool ShowsEditbox { get; }
        bool ShowsApplyButton { get; }
        bool SupportsMultiselect { get; }

        int SelectedIndex { get; }
    }
}
