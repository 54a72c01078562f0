// Stand-in for DevComponents DotNetBar AdvTree and DevComponents TreeGX (commercial, not to be had):
// their tree nodes on System.Windows.Forms.TreeNode and the TreeGX tree on TreeView.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.AdvTree
{
    /// <summary>TreeNode (AdvTree Node).</summary>
    public class Node : TreeNode
    {
        public Node() { }
        public Node(string text) : base(text) { }
    }
}

namespace DevComponents.Tree
{
    /// <summary>TreeNode (TreeGX Node).</summary>
    public class Node : TreeNode
    {
        public Node() { }
        public Node(string text) : base(text) { }
    }

    /// <summary>TreeView (TreeGX).</summary>
    public class TreeGX : TreeView
    {
        /// <summary>The part of the given bounds that lies in the tree's client area.</summary>
        public Rectangle GetLayoutRectangle(Rectangle bounds) => Rectangle.Intersect(bounds, ClientRectangle);
    }
}
