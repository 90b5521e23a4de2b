/*
 * Delegates for backward breadcrumb moves: one runs before the move and can cancel it through
 * CancelEventArgs, and one runs after it.
 */
using System.ComponentModel;

namespace MiviNor.Interface
{
    public delegate void BreadCrumbGoingBackwardHandler(object currentCursor, object newWouldBeCursor, CancelEventArgs args);
    public delegate void BreadCrumbMovedBackwardHandler(object oldCursor, object currentCursor);
}
