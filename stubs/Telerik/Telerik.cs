// Stand-in for the tile-view and drag-and-drop control library, which no registry serves: a small
// working replacement of the members the app calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;

namespace Telerik.Windows
{
    public class RoutedEvent
    {
        internal readonly ConditionalWeakTable<UIElement, List<Delegate>> Handlers = new();
    }

    public static class RoutedEventExtensions
    {
        public static void AddHandler(this UIElement element, RoutedEvent routedEvent, Delegate handler) =>
            routedEvent.Handlers.GetOrCreateValue(element).Add(handler);
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A plain item list in this stub, unlike Telerik's RadTileView, which also arranges its items
    /// as tiles and can maximize one of them.
    /// </summary>
    public class RadTileView : ItemsControl { }

    public class RadTileViewItem : ContentControl
    {
        public object Header { get; set; }
    }
}

namespace Telerik.Windows.Controls.DragDrop
{
    public enum DragStatus { DragQuery, DropQuery, DropComplete }

    public class DragDropOptions
    {
        public FrameworkElement Source { get; set; }
        public FrameworkElement Destination { get; set; }
        public DragStatus Status { get; set; }
        public object DragCue { get; set; }
    }

    public class DragDropEventArgs : EventArgs
    {
        public DragDropOptions Options { get; set; }
        public bool Handled { get; set; }
    }

    public class DragDropQueryEventArgs : DragDropEventArgs
    {
        public bool? QueryResult { get; set; }
    }

    public static class RadDragAndDropManager
    {
        public static readonly RoutedEvent DragQueryEvent = new(), DropQueryEvent = new(), DragInfoEvent = new(), DropInfoEvent = new();
        private static readonly ConditionalWeakTable<UIElement, object> allowDrag = new(), allowDrop = new();

        public static void SetAllowDrag(UIElement element, bool value) => allowDrag.AddOrUpdate(element, value);

        public static void SetAllowDrop(UIElement element, bool value) => allowDrop.AddOrUpdate(element, value);

        // Host call standing for the mouse: press on one element, release over another. Returns the
        // drag cue, or null where no drag started.
        public static object Drag(FrameworkElement pressed, FrameworkElement released)
        {
            var options = new DragDropOptions { Source = pressed, Status = DragStatus.DragQuery };
            if (Find(pressed, allowDrag) == null || Raise(pressed, DragQueryEvent, new DragDropQueryEventArgs { Options = options }).QueryResult != true)
            {
                return null;
            }
            options.Destination = Find(released, allowDrop);
            options.Status = DragStatus.DropQuery;
            if (options.Destination != null && Raise(options.Destination, DropQueryEvent, new DragDropQueryEventArgs { Options = options }).QueryResult != false)
            {
                options.Status = DragStatus.DropComplete;
                // DropInfo and DragInfo are raised once here, and only on a completed drop,
                // whereas Telerik's manager also raises DragInfo while the drag is in progress and
                // when it is cancelled.
                Raise(options.Destination, DropInfoEvent, new DragDropEventArgs { Options = options });
                Raise(pressed, DragInfoEvent, new DragDropEventArgs { Options = options });
            }
            return options.DragCue;
        }

        // The element or its nearest parent that the table allows, or null.
        private static FrameworkElement Find(FrameworkElement element, ConditionalWeakTable<UIElement, object> allowed)
        {
            while (element != null && !(allowed.TryGetValue(element, out var value) && (bool)value))
            {
                element = element.Parent;
            }
            return element;
        }

        // Runs the event's handlers on the element, then on its Parent and up, until one sets Handled.
        private static T Raise<T>(FrameworkElement element, RoutedEvent routedEvent, T e) where T : DragDropEventArgs
        {
            for (; element != null && !e.Handled; element = element.Parent)
            {
                foreach (var handler in routedEvent.Handlers.TryGetValue(element, out var handlers) ? handlers : [])
                {
                    if (!e.Handled)
                    {
                        handler.Method.Invoke(handler.Target, BindingFlags.DoNotWrapExceptions, null, [element, e], null);
                    }
                }
            }
            return e;
        }
    }
}
