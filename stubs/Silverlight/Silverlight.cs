// Stand-in for the Silverlight runtime: the object model, XAML loading, the dispatcher and the host's
// calls. Nothing is laid out or drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Windows.Controls;

namespace System.Windows
{
    public class UIElement { }

    public class FrameworkElement : UIElement
    {
        /// <summary>
        /// Width and Height start at 0 in this stub, unlike Silverlight, where both default to NaN,
        /// meaning the element sizes to its content.
        /// </summary>
        public double Width { get; set; }
        public double Height { get; set; }
        public FrameworkElement Parent { get; internal set; }
    }

    public class StartupEventArgs : EventArgs { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        public Application() => Current = this;

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // Host call: starts the application.
        public void Start() => Startup?.Invoke(this, new StartupEventArgs());

        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e) => UnhandledException?.Invoke(this, e);

        // Reads "/Assembly;component/File.xaml" from that assembly's resources into the component.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            AddChildren(component, XElement.Load(Assembly.Load(parts[0]).GetManifestResourceStream(parts[1])), component);
        }

        /// <summary>
        /// Only each element's type and x:Name are read, and every other attribute, such as Width
        /// or Header, is dropped; default-namespace names are looked up only in
        /// System.Windows.Controls and System.Windows.Shapes, unlike Silverlight's XAML loader,
        /// which sets attributes and resolves the whole presentation namespace.
        /// </summary>
        private static void AddChildren(object component, XElement xml, object parent)
        {
            // Property elements such as Grid.ColumnDefinitions only serve layout and are left out.
            foreach (var child in xml.Elements().Where(e => !e.Name.LocalName.Contains('.')))
            {
                var name = child.Name.LocalName;
                var clr = child.Name.NamespaceName.Split(new[] { "clr-namespace:", ";assembly=" }, StringSplitOptions.RemoveEmptyEntries);
                var type = clr.Length == 2 ? Assembly.Load(clr[1]).GetType(clr[0] + "." + name)
                    : Type.GetType("System.Windows.Controls." + name) ?? Type.GetType("System.Windows.Shapes." + name);
                var element = Activator.CreateInstance(type);
                var field = (string)child.Attribute(XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml"));
                if (field != null)
                {
                    component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, element);
                }
                switch (parent)
                {
                    case Grid grid: grid.Children.Add(element); break;
                    case ItemsControl items: items.Items.Add(element); break;
                    case ContentControl content: content.Content = element; break;
                }
                AddChildren(component, child, element);
            }
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new();
        public Dispatcher Dispatcher { get; } = new();
    }

    public class Dispatcher
    {
        private readonly Queue<Action> queue = new();

        /// <summary>
        /// BeginInvoke returns nothing here, unlike Silverlight, where it returns a
        /// DispatcherOperation, and queued actions run only when Run drains the queue.
        /// </summary>
        public void BeginInvoke(Action action) => queue.Enqueue(action);

        // Host call: runs one piece of user input, then what was queued.
        public void Run(Action input)
        {
            Invoke(input);
            while (queue.Count > 0)
            {
                Invoke(queue.Dequeue());
            }
        }

        // What throws goes to Application.UnhandledException, and on to the host unless a handler set Handled.
        private static void Invoke(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
                Application.Current?.OnUnhandledException(e);
                if (!e.Handled)
                {
                    throw;
                }
            }
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new();
    }

    // Stands for the web page: a script sent to it is written to standard output.
    public class HtmlWindow
    {
        public void Eval(string code) => Console.WriteLine(code);
    }
}

namespace System.Windows.Controls
{
    // A control's items or a panel's children: an element added gets the owner as its Parent.
    public class ElementCollection(FrameworkElement owner) : Collection<object>
    {
        protected override void InsertItem(int index, object item)
        {
            if (item is FrameworkElement element)
            {
                element.Parent = owner;
            }
            base.InsertItem(index, item);
        }
    }

    public class Control : FrameworkElement { }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : ContentControl { }

    public class ItemsControl : Control
    {
        public ItemsControl() => Items = new ElementCollection(this);

        public ElementCollection Items { get; }
    }

    public class ListBox : Primitives.Selector { }

    public class ListBoxItem : ContentControl { }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Grid : FrameworkElement
    {
        public Grid() => Children = new ElementCollection(this);

        public ElementCollection Children { get; }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class Selector : ItemsControl { }
}

namespace System.Windows.Shapes
{
    public class Rectangle : FrameworkElement
    {
        public Media.Brush Fill { get; set; }
    }
}

namespace System.Windows.Media
{
    public record struct Color(uint Argb)
    {
        public override string ToString() => "#" + Argb.ToString("X8");
    }

    public static class Colors
    {
        public static readonly Color Blue = new(0xFF0000FF), Cyan = new(0xFF00FFFF), Gray = new(0xFF808080), Magenta = new(0xFFFF00FF), Purple = new(0xFF800080);
    }

    public class Brush { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) => Color = color;

        public Color Color { get; }
    }
}
