// Stand-in for Telerik UI for WPF (Telerik.Windows.DragDrop): the drag-and-drop manager over WPF's own drag and drop, its
// event arguments and payloads, with the members MiviNor's views use.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.DragDrop
{
    public delegate void DragInitializeEventHandler(object sender, DragInitializeEventArgs e);

    public delegate void DragEventHandler(object sender, DragEventArgs e);

    public delegate void GiveFeedbackEventHandler(object sender, GiveFeedbackEventArgs e);

    public delegate void DragDropCompletedEventHandler(object sender, DragDropCompletedEventArgs e);

    public class DragInitializeEventArgs : RadRoutedEventArgs
    {
        public DragInitializeEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent) { Source = source; }

        public object Data { get; set; }

        public object DragVisual { get; set; }

        public DragDropEffects AllowedEffects { get; set; } = DragDropEffects.All;

        public bool Cancel { get; set; }
    }

    public class DragEventArgs : RadRoutedEventArgs
    {
        private readonly System.Windows.DragEventArgs _inner;

        public DragEventArgs(RoutedEvent routedEvent, System.Windows.DragEventArgs inner) : base(routedEvent)
        {
            _inner = inner;
            Data = inner?.Data;
            AllowedEffects = inner?.AllowedEffects ?? DragDropEffects.None;
            Effects = inner?.Effects ?? DragDropEffects.None;
        }

        public object Data { get; }

        public DragDropEffects AllowedEffects { get; }

        public DragDropEffects Effects { get; set; }

        public Point GetPosition(IInputElement relativeTo) => _inner?.GetPosition(relativeTo) ?? default(Point);
    }

    public class GiveFeedbackEventArgs : RadRoutedEventArgs
    {
        public GiveFeedbackEventArgs(RoutedEvent routedEvent) : base(routedEvent) { }

        public DragDropEffects Effects { get; set; }

        /// <summary>The cursor shown for the rest of the drag.</summary>
        public void SetCursor(Cursor cursor) => Mouse.SetCursor(cursor);
    }

    public class DragDropCompletedEventArgs : RadRoutedEventArgs
    {
        public DragDropCompletedEventArgs(RoutedEvent routedEvent) : base(routedEvent) { }

        public object Data { get; set; }

        public DragDropEffects Effects { get; set; }
    }

    /// <summary>Payload data objects.</summary>
    public static class DragDropPayloadManager
    {
        /// <summary>
        /// The converter argument is ignored in this stub, so the payload is a plain WPF DataObject
        /// that returns data only in the format it was stored under, whereas Telerik's payload uses
        /// the converter to offer other formats.
        /// </summary>
        public static IDataObject GeneratePayload(object dataConverter) => new DataObject();

        public static void SetData(object dataObject, string format, object data) => ((IDataObject)dataObject).SetData(format, data);

        /// <summary>The data under that format, or null.</summary>
        public static object GetDataFromObject(object dataObject, string format)
        {
            var data = dataObject as IDataObject;
            return data != null && data.GetDataPresent(format) ? data.GetData(format) : null;
        }
    }

    /// <summary>Attaches the drag-and-drop handlers to an element: a mouse drag starts a WPF drag with the payload the
    /// initialize handlers set; WPF's drag events reach the other handlers.</summary>
    public static class DragDropManager
    {
        public static readonly RoutedEvent DragInitializeEvent = Register<DragInitializeEventHandler>("DragInitialize");
        public static readonly RoutedEvent DragOverEvent = Register<DragEventHandler>("DragOver");
        public static readonly RoutedEvent DragLeaveEvent = Register<DragEventHandler>("DragLeave");
        public static readonly RoutedEvent DropEvent = Register<DragEventHandler>("Drop");
        public static readonly RoutedEvent GiveFeedbackEvent = Register<GiveFeedbackEventHandler>("GiveFeedback");
        public static readonly RoutedEvent DragDropCompletedEvent = Register<DragDropCompletedEventHandler>("DragDropCompleted");

        private static readonly HashSet<UIElement> Wired = new HashSet<UIElement>();

        private static RoutedEvent Register<THandler>(string name) =>
            EventManager.RegisterRoutedEvent(name, RoutingStrategy.Bubble, typeof(THandler), typeof(DragDropManager));

        public static void AddDragInitializeHandler(DependencyObject element, DragInitializeEventHandler handler, bool handledEventsToo = false) => Add(element, DragInitializeEvent, handler, handledEventsToo);
        public static void RemoveDragInitializeHandler(DependencyObject element, DragInitializeEventHandler handler) => Remove(element, DragInitializeEvent, handler);
        public static void AddDragOverHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo = false) => Add(element, DragOverEvent, handler, handledEventsToo);
        public static void RemoveDragOverHandler(DependencyObject element, DragEventHandler handler) => Remove(element, DragOverEvent, handler);
        public static void AddDragLeaveHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo = false) => Add(element, DragLeaveEvent, handler, handledEventsToo);
        public static void RemoveDragLeaveHandler(DependencyObject element, DragEventHandler handler) => Remove(element, DragLeaveEvent, handler);
        public static void AddDropHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo = false) => Add(element, DropEvent, handler, handledEventsToo);
        public static void RemoveDropHandler(DependencyObject element, DragEventHandler handler) => Remove(element, DropEvent, handler);
        public static void AddGiveFeedbackHandler(DependencyObject element, GiveFeedbackEventHandler handler, bool handledEventsToo = false) => Add(element, GiveFeedbackEvent, handler, handledEventsToo);
        public static void RemoveGiveFeedbackHandler(DependencyObject element, GiveFeedbackEventHandler handler) => Remove(element, GiveFeedbackEvent, handler);
        public static void AddDragDropCompletedHandler(DependencyObject element, DragDropCompletedEventHandler handler, bool handledEventsToo = false) => Add(element, DragDropCompletedEvent, handler, handledEventsToo);
        public static void RemoveDragDropCompletedHandler(DependencyObject element, DragDropCompletedEventHandler handler) => Remove(element, DragDropCompletedEvent, handler);

        private static void Add(DependencyObject element, RoutedEvent routedEvent, Delegate handler, bool handledEventsToo)
        {
            var uiElement = (UIElement)element;
            uiElement.AddHandler(routedEvent, handler, handledEventsToo);
            if (Wired.Add(uiElement))
            {
                Wire(uiElement);
            }
        }

        private static void Remove(DependencyObject element, RoutedEvent routedEvent, Delegate handler) => ((UIElement)element).RemoveHandler(routedEvent, handler);

        private static void Wire(UIElement element)
        {
            // Every element that gets any handler here becomes a drop target, unlike Telerik,
            // where AllowDrop must be set on the element.
            element.AllowDrop = true;
            element.PreviewMouseMove += (s, e) =>
            {
                // A drag starts on any mouse move with the left button down, with no minimum drag
                // distance and no AllowDrag check, unlike Telerik's manager.
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    return;
                }
                var init = new DragInitializeEventArgs(DragInitializeEvent, e.OriginalSource);
                ((UIElement)e.OriginalSource ?? element).RaiseEvent(init);
                if (init.Cancel || init.Data == null)
                {
                    return;
                }
                var effects = System.Windows.DragDrop.DoDragDrop(element, init.Data, init.AllowedEffects);
                element.RaiseEvent(new DragDropCompletedEventArgs(DragDropCompletedEvent) { Data = init.Data, Effects = effects });
            };
            element.DragOver += (s, e) => Forward(e, DragOverEvent);
            element.DragLeave += (s, e) => Forward(e, DragLeaveEvent);
            element.Drop += (s, e) => Forward(e, DropEvent);
            element.GiveFeedback += (s, e) =>
            {
                var feedback = new GiveFeedbackEventArgs(GiveFeedbackEvent) { Effects = e.Effects };
                ((UIElement)s).RaiseEvent(feedback);
                e.Handled = feedback.Handled;
                e.UseDefaultCursors = !feedback.Handled;
            };
        }

        private static void Forward(System.Windows.DragEventArgs e, RoutedEvent routedEvent)
        {
            var args = new DragEventArgs(routedEvent, e);
            (e.OriginalSource as UIElement)?.RaiseEvent(args);
            e.Effects = args.Effects;
            e.Handled = args.Handled;
        }
    }
}

namespace Telerik.Windows.DragDrop.Behaviors
{
    /// <summary>Where a dragged item lands relative to the row under it.</summary>
    public enum DropPosition
    {
        Before,
        Inside,
        After
    }
}
