/*
 * A navigation bar entry whose Enabled flag reflects whether an OnClick action is attached. Click
 * does nothing when no action is set.
 */
using System;

namespace MiviNor.CommonMobile.Models
{
    public class NavigationBarItem
    {
        public bool ShouldBeSelected { get; set; }
        public string Text { get; set; }
        public bool Enabled { get { return OnClick != null; } }
        internal virtual Action OnClick { get; set; }

        public void Click()
        {
            if (OnClick != null)
                OnClick();
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
