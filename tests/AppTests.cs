/*
 * xUnit tests that start the app, perform drags through the dispatcher as the host does, and then
 * check both panels. xUnit builds a new AppTests for each test, so every test gets its own App,
 * page and panels, and Application.Current moves to the newest App. The drag helper wraps
 * RadDragAndDropManager.Drag in Dispatcher.Run, so queued actions run and exceptions reach
 * Application.UnhandledException. The tests expect six tiles on the left and none on the right at
 * start, copies added by drops on the right, and errors reported to the page rather than thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using TileViewAutoResize;
using Xunit;

public class AppTests
{
    private readonly App app = new App();
    private readonly RadTileView left, right;

    // Starts the app as the host does and finds its panels through RootVisual.
    public AppTests()
    {
        app.Start();
        var grid = (Grid)((MainPage)app.RootVisual).Content;
        left = (RadTileView)grid.Children[0];
        right = (RadTileView)grid.Children[1];
    }

    private static object Drag(FrameworkElement pressed, FrameworkElement released)
    {
        object cue = null;
        Deployment.Current.Dispatcher.Run(() => cue = RadDragAndDropManager.Drag(pressed, released));
        return cue;
    }

    [Fact]
    public void StartShowsMainPageWithBothPanels()
    {
        Assert.IsType<MainPage>(app.RootVisual);
        Assert.Equal((6, 0), (left.Items.Count, right.Items.Count));
    }

    [Fact]
    public void ErrorInUserInputIsHandledAndReportedToThePage()
    {
        // A tile with no Header or Content: dragging it is expected to end in a
        // NullReferenceException whose message goes to the page, with no copy on the right.
        var tile = new RadTileViewItem();
        left.Items.Add(tile);
        var page = new StringWriter();
        var console = Console.Out;
        // In the stub, HtmlWindow.Eval writes to Console, so redirecting Console.Out captures the
        // script sent to the page, and finally restores it even when the assert fails.
        Console.SetOut(page);
        try
        {
            Assert.Null(Drag(tile, right));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application " + new NullReferenceException().Message, page.ToString());
        Assert.Empty(right.Items);
    }

    [Fact]
    public void DropOnTheRightPanelAddsACopyAndHandsBackACue()
    {
        // These are the first and last tiles; the loop checks both content kinds, Rectangle and
        // ListBox.
        foreach (RadTileViewItem source in new[] { left.Items[0], left.Items[5] })
        {
            var cue = (RadTileViewItem)((ContentControl)Drag(source, right)).Content;
            Assert.Equal((source.Header.ToString(), 200.0, 100.0), ((string)cue.Header, cue.Width, cue.Height));
            var copy = (RadTileViewItem)right.Items.Last();
            Assert.Same(source.Header, copy.Header);
            // The copy must not share its content or list entries, because ElementCollection would
            // move their Parent to the copy.
            Assert.NotSame(source.Content, copy.Content);
            if (source.Content is Rectangle rectangle)
            {
                Assert.Same(rectangle.Fill, ((Rectangle)copy.Content).Fill);
            }
            else
            {
                var (from, to) = ((ListBox)source.Content, (ListBox)copy.Content);
                Assert.Equal(Texts(from), Texts(to));
                Assert.Empty(from.Items.Intersect(to.Items));
            }
        }
        Assert.Equal(2, right.Items.Count);
        Assert.Equal(6, left.Items.Count);
    }

    private static string[] Texts(ListBox list) => list.Items.Select(item => ((TextBlock)((ListBoxItem)item).Content).Text).ToArray();

    [Fact]
    public void TilesMoveOneWayOnly()
    {
        Drag((FrameworkElement)left.Items[0], left);
        Assert.Empty(right.Items);
        Drag((FrameworkElement)left.Items[0], right);
        // Null means no drag started from a tile already on the right panel.
        Assert.Null(Drag((FrameworkElement)right.Items[0], right));
        // The left panel still has six tiles because a drop copies the tile rather than removing
        // it.
        Assert.Equal((6, 1), (left.Items.Count, right.Items.Count));
    }
}
