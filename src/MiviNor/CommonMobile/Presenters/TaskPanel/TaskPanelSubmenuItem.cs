/*
 * Describes one task panel submenu entry and normalises its handler to an asynchronous form; an
 * entry without a handler is marked disabled.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Helpers;

namespace MiviNor.CommonMobile.Presenters.TaskPanel
{
    public class TaskPanelSubmenuItem
    {
        public string Image { get; set; }
        public Func<object, Task> Action { get; set; }
        public string Title { get; set; }
        public string SubTitle { get; set; }
        public bool Disabled { get; set; }
        public Size? ImageSize { get; set; }
        public int? ImageMargin { get; set; }

        /// <summary>
        /// Wraps a synchronous handler so that it returns an already completed task; null stays
        /// null, so the other constructor marks the entry disabled.
        /// </summary>
        public TaskPanelSubmenuItem(string title, string image, Action<object> action)
            : this(title, image, action != null ? (Func<object, Task>)(sender => { action(sender); return TaskHelper.CompletedTask; }) : null)
        {
        }

        public TaskPanelSubmenuItem(string title, string image, Func<object, Task> action)
        {
            Title = title;
            Image = image;
            Action = action;

            if (Action == null)
            {
                Disabled = true;
            }
        }
    }
}
