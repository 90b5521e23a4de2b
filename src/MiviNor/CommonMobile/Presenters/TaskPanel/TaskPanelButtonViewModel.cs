/*
 * Describes one task panel button: a title, an image and flags, an optional Command that
 * ExecuteCommand runs, and an optional submenu built on demand by a delegate. The delegate is
 * wrapped so that a failure becomes an empty list instead of an exception.
 */
using System;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Managers;
using Logger = MiviNor.Client.Infrastructure.Logger;

namespace MiviNor.CommonMobile.Presenters.TaskPanel
{
    public class TaskPanelButtonViewModel
    {
        private Func<List<TaskPanelSubmenuItem>> _getSubmenuItems;

        public string Title { get; internal set; }
        public string Image { get; internal set; }
        public bool IsSelected { get; internal set; }
        public bool IsVisible { get; internal set; }
        /// <summary>
        /// True as soon as any delegate is assigned, even if that delegate later yields an empty
        /// list.
        /// </summary>
        public bool HasSubmenu => GetSubmenuItems != null;

        public void ExecuteCommand()
        {
            Command?.Invoke();
        }

        public List<TaskPanelSubmenuItem> SubmenuItems
        {
            get
            {
                return GetSubmenuItems?.Invoke();
            }
        }


        internal Func<List<TaskPanelSubmenuItem>> GetSubmenuItems
        {
            get => _getSubmenuItems;

            set
            {
                if (value == null)
                {
                    _getSubmenuItems = null;
                    return;
                }
                // The wrapper logs the error, shows a notification with the translated exception
                // text and returns an empty list, so SubmenuItems is null only when no delegate
                // was set.
                _getSubmenuItems = () =>
                {
                    try
                    {
                        return value();
                    }
                    catch (Exception ex)
                    {
                        Logger.Log.Error("Exception within GetSubmenuItems {0}", ex);
                        MessageHelper.ShowNotification(Common.ClientLocalizableResources.Resource.Error,
                            Bootstrapper.TranslateExceptionToReadableMessage(ex), false);
                        return new List<TaskPanelSubmenuItem>();
                    }
                };
            }
        }

        internal Action Command { get; set; }


        public TaskPanelButtonViewModel(string title = null, string image = null, Func<List<TaskPanelSubmenuItem>> getSubMenuItems = null)
        {
            Title = title;
            Image = image;
            // Buttons start visible and unselected, and Command stays null, so ExecuteCommand does
            // nothing until Command is assigned.
            IsVisible = true;
            GetSubmenuItems = getSubMenuItems;
        }
    }
}
