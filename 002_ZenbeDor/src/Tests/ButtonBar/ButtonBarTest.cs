using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.ButtonBar;
using NUnit.Framework;

namespace ZenbeDor.Tests
{
    /// <summary>
    /// The ButtonBar on a shown form, driven through its own mouse, key and drop handlers.
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class ButtonBarTest
    {
        /// <summary>
        /// Reaches the bar's protected handlers, so the tests drive it without real input.
        /// </summary>
        private class Bar : ButtonBar
        {
            public void Click(Point p)
            {
                // A click is a press and a release at the same point.
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            }
            /// <summary>
            /// (10, 10) lies inside the bar; 120 is one notch, and a positive delta scrolls up.
            /// </summary>
            public void Wheel(int delta) { OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 10, 10, delta)); }
            /// <summary>
            /// True when the bar handled the key.
            /// </summary>
            public bool Key(Keys key) { return ProcessDialogKey(key); }
            public void DragTo(ButtonBarItem item, Point p)
            {
                // The press on the item's center picks the dragged item; the drop then goes
                // straight to OnDragDrop without a real drag loop.
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, Center(item.Bounds).X, Center(item.Bounds).Y, 0));
                // DragEventArgs takes screen coordinates.
                Point s = PointToScreen(p);
                // No data object is passed, so the bar has to know the dragged item from the
                // press.
                OnDragDrop(new DragEventArgs(null, 0, s.X, s.Y, DragDropEffects.All, DragDropEffects.Move));
            }
        }

        private Form form;
        private Bar bar;
        private ButtonBarGroup first, second;

        private static Point Center(Rectangle r) { return new Point(r.X + r.Width / 2, r.Y + r.Height / 2); }

        [SetUp]
        public void SetUp()
        {
            form = new Form();
            // Ten items in a 300-high form give the scroll tests something to scroll.
            form.ClientSize = new Size(300, 300);
            bar = new Bar();
            bar.Dock = DockStyle.Left;
            bar.Width = 150;
            first = bar.Groups.Add("First");
            for (int i = 0; i < 10; i++)
                first.Items.Add("Item " + i, -1);
            second = bar.Groups.Add("Second");
            second.View = ButtonBarView.SmallIcons;
            second.Items.Add("Other", -1);
            form.Controls.Add(bar);
            // Bounds is set by layout, so the form must be shown and painted before any test reads
            // it.
            form.Show();
            Application.DoEvents();
            // Paints at once instead of waiting for the message loop.
            bar.Refresh();
        }

        [TearDown]
        public void TearDown()
        {
            // Disposes the bar and any rename box along with the form.
            form.Dispose();
        }

        [Test]
        public void HeaderClickSelectsGroupUnlessCancelled()
        {
            // The first click is cancelled, so the selection stays and GroupSelected must not
            // fire.
            bool cancel = true;
            int selected = 0;
            bar.SelectingGroup += delegate(object s, GroupCancelEventArgs e) { e.Cancel = cancel; };
            bar.GroupSelected += delegate(object s, EventArgs e) { selected++; };
            // Taken before the click so the header's place can be checked after a cancelled
            // change.
            Rectangle header = second.Bounds;
            bar.Click(Center(header));
            Assert.AreSame(first, bar.SelectedGroup);
            bar.Refresh();
            Assert.AreEqual(header, second.Bounds, "the animated headers go back");
            cancel = false;
            bar.Click(Center(second.Bounds));
            Assert.AreSame(second, bar.SelectedGroup);
            Assert.IsTrue(second.Selected && !first.Selected);
            // Only the second, uncancelled click raised GroupSelected.
            Assert.AreEqual(1, selected);
        }

        [Test]
        public void ItemClickSelectsItemUnlessCancelled()
        {
            ButtonBarItem clicked = null;
            bool cancel = true;
            bar.ItemClick += delegate(object s, ItemEventArgs e) { clicked = e.Item; };
            bar.SelectingItem += delegate(object s, ItemCancelEventArgs e) { e.Cancel = cancel; };
            ButtonBarItem item = first.Items[2];
            bar.Click(Center(item.Bounds));
            // ItemClick fires even when the selection is cancelled.
            Assert.AreSame(item, clicked);
            Assert.IsNull(bar.SelectedItem);
            Assert.IsFalse(item.Selected);
            cancel = false;
            bar.Click(Center(item.Bounds));
            Assert.AreSame(item, bar.SelectedItem);
            Assert.IsTrue(item.Selected);
        }

        [Test]
        public void SelectingAnItemOfAnotherGroupOpensItAndScrollsItIntoView()
        {
            // Item 9 starts below the visible area; selecting it must scroll it above the second
            // header.
            bar.SelectedItem = first.Items[9];
            Assert.LessOrEqual(first.Items[9].Bounds.Bottom, second.Bounds.Top);
            bar.SelectedItem = second.Items[0];
            Assert.AreSame(second, bar.SelectedGroup);
        }

        [Test]
        public void RenameKeepsTextOnEnterAndDropsItOnEscape()
        {
            ButtonBarItem item = first.Items[0];
            bar.RenameItem(item);
            // The rename box is the last control the bar added.
            TextBox box = (TextBox)bar.Controls[bar.Controls.Count - 1];
            box.Text = "Kept";
            Assert.IsTrue(bar.Key(Keys.Enter));
            Assert.AreEqual("Kept", item.Text);
            Assert.IsFalse(bar.Controls.Contains(box));
            box.Text = "Typed";
            bar.Click(Center(first.Items[1].Bounds));
            Assert.AreEqual("Kept", item.Text, "the next click writes no rename again");

            // Relies on the bar reusing the same TextBox for the group rename.
            bar.RenameGroup(second);
            box.Text = "Dropped";
            Assert.IsTrue(bar.Key(Keys.Escape));
            Assert.AreEqual("Second", second.Text);
        }

        [Test]
        public void DropMovesItemsAndGroups()
        {
            ButtonBarItem item = first.Items[0];
            Rectangle target = first.Items[3].Bounds;
            // Dropping on the upper part of item 3 inserts before it: with item 0 taken out, item
            // 3 sits at index 2.
            bar.DragTo(item, new Point(Center(target).X, target.Top + 2));
            Assert.AreEqual(2, first.Items.IndexOf(item));

            // A drop on the second group's header moves the item there: 2 items in the second
            // group, 9 left in the first.
            bar.DragTo(first.Items[1], Center(second.Bounds));
            Assert.AreEqual(2, second.Items.Count);
            Assert.AreEqual(9, first.Items.Count);
        }

        [Test]
        public void WheelScrollsBetweenBothEnds()
        {
            int top = first.Items[0].Bounds.Top;
            // Wheeling up at the top changes nothing.
            bar.Wheel(120);
            Assert.AreEqual(top, first.Items[0].Bounds.Top, "no scroll before the first item");
            // Twenty notches are meant to overrun the end; the last assert checks that scrolling
            // stops there.
            for (int i = 0; i < 20; i++)
            {
                bar.Wheel(-120);
                bar.Refresh();
            }
            Assert.Less(first.Items[0].Bounds.Top, top);
            Assert.LessOrEqual(first.Items[9].Bounds.Bottom, second.Bounds.Top, "scrolled to the last item");
            // The last item is fully visible and within one item height of the header, so no empty
            // space was scrolled in.
            Assert.Greater(first.Items[9].Bounds.Bottom, second.Bounds.Top - first.Items[9].Bounds.Height, "and no further");
        }

        [Test]
        public void ContainerGroupShowsItsControlInTheItemsArea()
        {
            // Turning Container on gives the group the ContainerControl used below.
            second.Container = true;
            Button child = new Button();
            second.ContainerControl.Controls.Add(child);
            bar.SelectedGroup = second;
            bar.Refresh();
            Assert.IsTrue(second.ContainerControl.Visible);
            // The control starts right under the group's header.
            Assert.AreEqual(second.Bounds.Bottom, second.ContainerControl.Top);
            // Kept before Container is turned off, so its disposal can be checked afterwards.
            ButtonBarContainerControl container = second.ContainerControl;
            second.Container = false;
            Assert.IsTrue(container.IsDisposed);
        }
    }
}
