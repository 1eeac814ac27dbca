/*
 * Builds a source view, tileView, holding five coloured rectangle tiles and one list tile, plus a
 * target, tileAreaView, that takes copies of tiles dropped onto it. RadDragAndDropManager routed
 * events drive the flow. At the DragQuery stage OnDragQuery builds a 200 by 100 copy of the
 * dragged tile as the drag cue. When the drop completes on tileAreaView, OnDragInfo builds a
 * second copy and adds it there. Both copies are rebuilt from the rectangle's brush or the list's
 * item texts, so the original tile stays in tileView.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace TileViewAutoResize
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            this.InitializeComponent();

            // Drops are enabled on tileAreaView and drags on tileView.
            Telerik.Windows.Controls.DragDrop.RadDragAndDropManager.SetAllowDrop(this.tileAreaView, true);
            Telerik.Windows.Controls.DragDrop.RadDragAndDropManager.SetAllowDrag(this.tileView, true);

            // All four handlers hang on tileView, so OnDragInfo itself checks where the drop
            // landed.
            tileView.AddHandler(Telerik.Windows.Controls.DragDrop.RadDragAndDropManager.DropQueryEvent, new EventHandler<Telerik.Windows.Controls.DragDrop.DragDropQueryEventArgs>(OnDropQuery));
            tileView.AddHandler(Telerik.Windows.Controls.DragDrop.RadDragAndDropManager.DragQueryEvent, new EventHandler<Telerik.Windows.Controls.DragDrop.DragDropQueryEventArgs>(OnDragQuery));
            tileView.AddHandler(Telerik.Windows.Controls.DragDrop.RadDragAndDropManager.DropInfoEvent, new EventHandler<Telerik.Windows.Controls.DragDrop.DragDropEventArgs>(OnDropInfo));
            tileView.AddHandler(Telerik.Windows.Controls.DragDrop.RadDragAndDropManager.DragInfoEvent, new EventHandler<Telerik.Windows.Controls.DragDrop.DragDropEventArgs>(OnDragInfo));

            tileColors = new System.Windows.Media.Color[5] { System.Windows.Media.Colors.Blue, System.Windows.Media.Colors.Cyan, System.Windows.Media.Colors.Gray, System.Windows.Media.Colors.Magenta, System.Windows.Media.Colors.Purple };

            // The source panel gets a tile for each colour and one with a list, so there is something to drag.
            foreach (var color in tileColors)
            {
                // The prefix increment starts numbering at 1, so the five colours give "Tile 1" to
                // "Tile 5".
                tileView.Items.Add(new RadTileViewItem() { Header = "Tile " + ++currentNewTileItemsCount, Content = new Rectangle() { Fill = new System.Windows.Media.SolidColorBrush(color) } });
            }
            var list = new ListBox();
            foreach (var text in new[] { "One", "Two", "Three" })
            {
                list.Items.Add(new ListBoxItem() { Content = new TextBlock() { Text = text } });
            }
            // The counter reaches 6 here, so the list tile is "Tile 6".
            tileView.Items.Add(new RadTileViewItem() { Header = "Tile " + ++currentNewTileItemsCount, Content = list });
        }

        /// <summary>
        /// Counts tiles made in the constructor and is used only to number their headers.
        /// </summary>
        private int currentNewTileItemsCount;
        private System.Windows.Media.Color[] tileColors;

        private void OnDragQuery(object sender, Telerik.Windows.Controls.DragDrop.DragDropQueryEventArgs e)
        {
            // The cue is built only at the DragQuery stage. At other statuses the method just
            // answers the query.
            if (e.Options.Status == Telerik.Windows.Controls.DragDrop.DragStatus.DragQuery)
            {
                // The drag source is expected to be a RadTileViewItem with a non-null Header and a
                // Rectangle or ListBox as its content.
                var sourceItem = (e.Options.Source as RadTileViewItem);

                // create the drag cue item
                RadTileViewItem item = new RadTileViewItem();
                item.Header = sourceItem.Header.ToString();
                item.Width = 200;
                item.Height = 100;

                // Content is rebuilt rather than reused, because an element can have only one
                // visual parent and the original stays in tileView.
                if (sourceItem.Content is Rectangle)
                {
                    item.Content = new Rectangle() { Fill = (sourceItem.Content as Rectangle).Fill };
                }
                else if (sourceItem.Content is ListBox)
                {
                    var lb = sourceItem.Content as ListBox;
                    var clonedListBox = new ListBox();

                    // Each entry is expected to be a ListBoxItem wrapping a TextBlock, as the
                    // constructor builds them; only the texts are copied.
                    for (int i = 0; i < lb.Items.Count; i++)
                    {
                        clonedListBox.Items.Add(new ListBoxItem() 
                        {
                             Content = new TextBlock()
                             {
                                 Text = ((lb.Items[i] as ListBoxItem).Content as TextBlock).Text
                             }
                        });
                    }

                    item.Content = clonedListBox;
                }

                // The cue tile is wrapped in a ContentControl and handed to the manager as the
                // visual that follows the pointer.
                ContentControl cue = new ContentControl();
                cue.Content = item;

                // set it as a drag cue
                e.Options.DragCue = cue;
            }


            // Every query is answered true, so any drag from tileView may proceed; Handled stops
            // the event from routing further.
            e.QueryResult = true;
            e.Handled = true;
        }

        private void OnDropQuery(object sender, Telerik.Windows.Controls.DragDrop.DragDropQueryEventArgs e)
        {
               
        }

        private void OnDropInfo(object sender, Telerik.Windows.Controls.DragDrop.DragDropEventArgs e)
        {

        }

        private void OnDragInfo(object sender, Telerik.Windows.Controls.DragDrop.DragDropEventArgs e)
        {
            RadTileViewItem sourceItem = (e.Options.Source as RadTileViewItem);

            // Only a completed drop on tileAreaView adds a tile; other statuses and destinations
            // do nothing. The Header object is reused here, whereas the cue takes its ToString.
            if (e.Options.Status == Telerik.Windows.Controls.DragDrop.DragStatus.DropComplete && e.Options.Destination == tileAreaView)
            {
                RadTileViewItem item = new RadTileViewItem();
                item.Header = sourceItem.Header;

                if (sourceItem.Content is Rectangle)
                {
                    item.Content = new Rectangle() { Fill = (sourceItem.Content as Rectangle).Fill };
                }
                else if (sourceItem.Content is ListBox)
                {
                    var lb = sourceItem.Content as ListBox;
                    var clonedListBox = new ListBox();

                    for (int i = 0; i < lb.Items.Count; i++)
                    {
                        clonedListBox.Items.Add(new ListBoxItem()
                        {
                            Content = new TextBlock()
                            {
                                Text = ((lb.Items[i] as ListBoxItem).Content as TextBlock).Text
                            }
                        });
                    }

                    item.Content = clonedListBox;
                }

                // The source tile is not removed, so dropping "Tile 2" twice leaves two "Tile 2"
                // copies in tileAreaView.
                tileAreaView.Items.Add(item);
            }
        }

        /// <summary>
        /// Logs each drag status and, at DragQuery, wraps the source tile itself rather than a copy
        /// as the drag cue.
        /// </summary>
        private void OnDragInfoSecond(object sender, Telerik.Windows.Controls.DragDrop.DragDropEventArgs e)
        {
            System.Diagnostics.Debug.WriteLine(e.Options.Status.ToString());
            if (e.Options.Status == Telerik.Windows.Controls.DragDrop.DragStatus.DragQuery)
            {
                var sourceItem = (e.Options.Source as RadTileViewItem);

                ContentControl cc = new ContentControl();
                cc.Content = sourceItem;
                e.Options.DragCue = cc;
            }
        }

    }
}
