/*
 * Top panel holding the smart-search view choice, with two ways to change it. The public setter
 * runs the change trigger without a property-changed event, while SetCurrentView raises the event
 * without the trigger; the constructor sets the value with neither.
 */
using System;
using MiviNor.Enumerations.Constants;
using MiviNor.MobilePresenters.Models;

namespace MiviNor.CommonMobile.Presenters.TreeView
{
    public class SmartSearchTreeViewTopPanel : NotifyPropertyChangedBase, ITreeViewTopPanel
    {
        private readonly Action _changeTrigger;
        private FindView _currentView;

        public FindView CurrentView
        {
            get { return _currentView; }
            set
            {
                // Assigning the current value does nothing.
                if (_currentView != value)
                {
                    _currentView = value;
                    _changeTrigger();
                }
            }
        }

        internal void SetCurrentView(FindView view)
        {
            if (_currentView != view)
            {
                _currentView = view;
                OnPropertyChanged("CurrentView");
            }
        }

        public SmartSearchTreeViewTopPanel(FindView currentView, Action changeTrigger)
        {
            _currentView = currentView;
            _changeTrigger = changeTrigger;
        }
    }
}
