using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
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
        Assert.Equal(2, ((Grid)((MainPage)app.RootVisual).Content).Children.Count);
        Assert.NotSame(left, right);
        Assert.Empty(right.Items);
    }

    [Fact]
    public void ErrorInUserInputIsHandledAndReportedToThePage()
    {
        var tile = new RadTileViewItem();
        left.Items.Add(tile);
        var page = new StringWriter();
        var console = Console.Out;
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
}
