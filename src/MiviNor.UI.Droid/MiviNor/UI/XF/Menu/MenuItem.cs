/*
 * Data holder for a menu entry, with optional child entries, an optional action, and a details
 * fragment id where -1 means none.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.UI.XF.Menu
{
    public class MenuItem
    {
        public MenuItem()
        {
            DetailsFragmentId = -1;
        }

        public int DetailsFragmentId { get; set; }

        public string Name { get; set; }
        public bool Selected { get; set; }
        public bool Enable { get; set; }

        public string Image { get; set; }

        public string Description { get; set; }

        public List<MenuItem> Children { get; set; }

        public bool IsHasChildren => Children != null && Children.Count > 0;

        /// <summary>
        /// True once any id other than the -1 default is assigned.
        /// </summary>
        public bool IsDetails => DetailsFragmentId != -1;

        public Action Action { get; set; }
    }
}
