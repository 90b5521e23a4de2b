/*
 * Models a bindable button with an image, title, tooltip and async action, raising change
 * notifications for Enabled, Visible, Title and Tooltip. Click is the entry point. It ignores taps
 * while the button is disabled or still busy, runs the action, and keeps a busy flag set until the
 * work finishes. That work is the action's returned task, or the task the action left in
 * TaskHelper.LastTask. The generic subclass adds only a Model payload of type T.
 */
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.MobilePresenters.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Helpers;

namespace MiviNor.CommonMobile.Presenters.Jobs
{
    /// <summary>
    /// Same construction and click behaviour as the base class, plus a typed payload that callers
    /// can attach to the button.
    /// </summary>
    public class ButtonWithImageModel<T> : ButtonWithImageModel
    {
        #region Properties

        public T Model { get; set; }

        #endregion

        #region Constructors

        public ButtonWithImageModel(string image, string title, Func<Task> action = null)
            : base(image, title, action)
        {
        }

        #endregion
    }

    public class ButtonWithImageModel : NotifyPropertyChangedBase
    {
        #region Private fields

        /// <summary>
        /// Defaults to false, so Click does nothing until a caller sets Enabled to true.
        /// </summary>
        private bool _enabled;
        private bool _visible = true;
        private string _title;
        private string _tooptip;

        /// <summary>
        /// Guards Click against re-entry; set before the action runs and cleared once its work
        /// completes or the action throws.
        /// </summary>
        private bool _handlingClick;

        #endregion

        #region Constructors

        public ButtonWithImageModel(string image, string title, Func<Task> action = null)
        {
            Action = action;
            Image = image;
            Title = title;

            // Plain auto-property, so later changes raise no notification.
            VerticalBarVisible = true;
        }

        #endregion

        #region Properties

        public string Image { get; internal set; }

        public Func<Task> Action { get; set; }

        public bool Enabled
        {
            get { return _enabled; }
            // Unlike the other setters, this one raises PropertyChanged even when the value is
            // unchanged.
            set
            {
                _enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (value.Equals(_visible)) return;
                _visible = value;
                OnPropertyChanged(nameof(Visible));
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                if (value == _title) return;
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public string Tooltip
        {
            get { return _tooptip; }
            set
            {
                if (value == _tooptip) return;
                _tooptip = value;
                OnPropertyChanged(nameof(Tooltip));
            }
        }

        /// <summary>
        /// Derived from the tooltip field; the Tooltip setter raises no notification for IsTooltip,
        /// so bindings to it are not refreshed by that setter.
        /// </summary>
        public bool IsTooltip
        {
            get { return !string.IsNullOrEmpty(_tooptip); }
        }

        public bool VerticalBarVisible { get; set; }

        public int Id { get; set; }

        public Func<List<TaskPanelSubmenuItem>> GetSubmenuItems { get; set; }

        public Func<Task<bool>> PreGetSubmenuItems { get; set; }
        #endregion

        #region Public methods

        public Task Click()
        {
            if (!Enabled)
            {
                Logger.Log.Info($"Trying to click the button while it's disabled");
                return TaskHelper.CompletedTask;
            }

            if (_handlingClick)
            {
                Logger.Log.Info($"Trying to click the button while handling another click");
                return TaskHelper.CompletedTask;
            }

            _handlingClick = true;

            // Cleared before invoking, so any task found here afterwards was recorded by this
            // action and not left over from an earlier click.
            TaskHelper.LastTask = null;

            Task task;
            try
            {
                // A null Action, or an Action that returns null, counts as an already completed
                // task.
                task = Action?.Invoke() ?? TaskHelper.CompletedTask;
            }
            catch
            {
                // Reset before rethrowing so a synchronous exception does not leave the button
                // permanently busy.
                _handlingClick = false;
                throw;
            }
            // A synchronously finished action may still have queued work in LastTask; in that case
            // the button stays busy until that work completes, otherwise it is released
            // immediately.
            if (task.IsCompleted)
            {
                if (TaskHelper.LastTask != null)
                {
                    TaskHelper.LastTask.ContinueWithSynchronously(x => _handlingClick = false);
                }
                else
                {
                    _handlingClick = false;
                }
            }
            else
            {
                // For a pending task, the busy flag is cleared only when that task completes.
                task.ContinueWithSynchronously(x => _handlingClick = false);
            }

            return task;
        }

        #endregion
    }
}
