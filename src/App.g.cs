// What the Silverlight build generates from App.xaml.
using System;
using System.Windows;

namespace TileViewAutoResize
{
    public partial class App
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/TileViewAutoResize;component/App.xaml", UriKind.Relative));
        }
    }
}
