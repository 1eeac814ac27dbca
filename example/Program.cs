// Plays the Silverlight plug-in, the app's host: starts the app, performs one drag for each argument
// (see README), then lists both panels.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;

var app = new TileViewAutoResize.App();
app.Start();
// The root page's Grid holds the two tile views in order: left panel first, right panel second.
var panels = ((Grid)((UserControl)app.RootVisual).Content).Children.Cast<RadTileView>().ToArray();
foreach (var arg in args)
{
    // An argument is a 1-based tile number in the left panel, a colon and a side, so "2:left"
    // presses the second left tile and releases it over the left panel; any suffix other than
    // ":left" releases over the right panel.
    var tile = (FrameworkElement)panels[0].Items[int.Parse(arg.Split(':')[0]) - 1];
    object cue = null;
    // Run treats the drag as one user input: work queued during it runs afterwards, and exceptions
    // pass through Application.UnhandledException.
    Deployment.Current.Dispatcher.Run(() => cue = RadDragAndDropManager.Drag(tile, panels[arg.EndsWith(":left") ? 0 : 1]));
    Console.WriteLine(arg + ": " + (cue is ContentControl { Content: RadTileViewItem item } ? "drag cue " + item.Header : "no drag started"));
}
foreach (var (name, panel) in new[] { "left", "right" }.Zip(panels))
{
    Console.WriteLine(name + " panel:");
    foreach (RadTileViewItem tile in panel.Items)
    {
        Console.WriteLine("  " + tile.Header + ": " + (tile.Content is Rectangle rectangle ? ((SolidColorBrush)rectangle.Fill).Color
            : string.Join(", ", ((ListBox)tile.Content).Items.Select(entry => ((TextBlock)((ListBoxItem)entry).Content).Text))));
    }
}
