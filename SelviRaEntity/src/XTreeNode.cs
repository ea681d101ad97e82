/*
 * Extends the Windows Forms TreeNode with separately stored, settable path and parent values.
 */
using System.Windows.Forms;

namespace SelviRa.Entity
{
    public class XTreeNode : TreeNode
    {
        public string XFullPath { get; set; }
        public TreeNode XParent { get; set; }
    }
}
