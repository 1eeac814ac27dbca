// What the Silverlight build generates from MainPage.xaml.
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace TileViewAutoResize
{
    public partial class MainPage
    {
        internal Grid LayoutRoot;
        internal RadTileView tileView;
        internal RadTileView tileAreaView;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/TileViewAutoResize;component/MainPage.xaml", UriKind.Relative));
        }
    }
}
