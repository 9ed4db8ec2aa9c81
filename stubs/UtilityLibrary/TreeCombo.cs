// Stand-in for UtilityLibrary.Combos (UtilityLibrary): TreeCombo, a combo whose drop-down is a tree
// filled through DataFill the first time it drops down, and CheckCombo, whose tree has check boxes
// and whose text shows the checked names.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace UtilityLibrary.Combos
{
    public class TreeCombo : UserControl
    {
        public class EventArgsTreeDataFill : EventArgs
        {
            private TreeView bindedControl;
            public EventArgsTreeDataFill(TreeView bindedControl) { this.bindedControl = bindedControl; }
            /// <summary>The tree to fill.</summary>
            public TreeView BindedControl { get { return this.bindedControl; } }
        }

        public delegate void FillTreeByDataHandler(object sender, EventArgsTreeDataFill e);

        /// <summary>Raised the first time the tree drops down, to fill it.</summary>
        public event FillTreeByDataHandler DataFill;

        protected TextBox text = new TextBox();
        protected TreeView tree = new TreeView();
        private Button button = new Button();
        private DropDownHost dropDown;
        private bool filled;
        private int dropDownHeigth = 200;

        public TreeCombo()
        {
            this.button.Dock = DockStyle.Right;
            this.button.Width = 18;
            this.button.FlatStyle = FlatStyle.Flat;
            this.button.Paint += new PaintEventHandler(this.button_Paint);
            this.button.Click += new EventHandler(this.button_Click);
            this.text.Dock = DockStyle.Fill;
            this.text.BackColor = SystemColors.Window;
            this.Controls.Add(this.text);
            this.Controls.Add(this.button);
            this.tree.BorderStyle = BorderStyle.FixedSingle;
            this.tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.tree_NodeMouseClick);
            this.dropDown = new DropDownHost(this.tree);
        }

        public override string Text
        {
            get { return this.text.Text; }
            set { this.text.Text = value; }
        }

        /// <summary>True: the text can't be typed in, it is set by the choice in the tree.</summary>
        public bool ReadOnly { get { return this.text.ReadOnly; } set { this.text.ReadOnly = value; } }
        public ImageList TreeImageList { get { return this.tree.ImageList; } set { this.tree.ImageList = value; } }
        public int DropDownHeigth { get { return this.dropDownHeigth; } set { this.dropDownHeigth = value; } }

        public void ShowDropDown()
        {
            if (!this.filled)
            {
                this.filled = true;
                if (this.DataFill != null)
                    this.DataFill(this, new EventArgsTreeDataFill(this.tree));
            }
            this.dropDown.ShowBelow(this, this.dropDownHeigth);
            if (this.tree.Nodes.Count > 0)
                this.tree.Nodes[0].EnsureVisible();
        }

        private void button_Click(object sender, EventArgs e)
        {
            if (this.dropDown.Visible)
                this.dropDown.Close();
            else
                this.ShowDropDown();
        }

        private void button_Paint(object sender, PaintEventArgs e)
        {
            int x = this.button.Width / 2 - 3, y = this.button.Height / 2 - 1;
            using (SolidBrush b = new SolidBrush(this.Enabled ? SystemColors.ControlText : SystemColors.GrayText))
                e.Graphics.FillPolygon(b, new Point[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
        }

        private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.OnNodeClick(e.Node);
        }

        /// <summary>A click on a node chooses it: its name becomes the text and the tree closes.</summary>
        protected virtual void OnNodeClick(TreeNode node)
        {
            this.Text = node.Text;
            this.dropDown.Close();
        }
    }

    public class CheckCombo : TreeCombo
    {
        public CheckCombo()
        {
            this.tree.CheckBoxes = true;
            this.tree.AfterCheck += new TreeViewEventHandler(this.tree_AfterCheck);
        }

        /// <summary>The Tags of the checked nodes, in tree order, as text.</summary>
        public string[] CheckedTags
        {
            get
            {
                ArrayList nodes = new ArrayList();
                AddChecked(this.tree.Nodes, nodes);
                string[] tags = new string[nodes.Count];
                for (int i = 0; i < tags.Length; i++)
                    tags[i] = Convert.ToString(((TreeNode)nodes[i]).Tag);
                return tags;
            }
        }

        private static void AddChecked(TreeNodeCollection nodes, ArrayList list)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Checked)
                    list.Add(n);
                AddChecked(n.Nodes, list);
            }
        }

        /// <summary>A click on a node leaves the tree open; its check box checks it.</summary>
        protected override void OnNodeClick(TreeNode node)
        {
        }

        private void tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            ArrayList nodes = new ArrayList();
            AddChecked(this.tree.Nodes, nodes);
            string names = "";
            foreach (TreeNode n in nodes)
                names += (names.Length > 0 ? ", " : "") + n.Text;
            this.Text = names;
        }
    }
}
