/*
 * Contract exposing whether the UI is locked, plus events for lock, unlock and destroy
 * transitions.
 */
using System;

namespace MiviNor.UI.Droid
{
    public interface INonFragmentLifecycleProvider
    {
        bool IsUILocked { get; }

        event EventHandler UILocked;
        event EventHandler UIUnlocked;
        event EventHandler UIDestroyed;
    }
}
