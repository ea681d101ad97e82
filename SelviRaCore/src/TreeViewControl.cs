/*
 * Fills a TreeView with database metadata read through a DBPersistent. One BindRoot lists every
 * database as a root node; if IsNodeClick is true, it also wires a double-click handler. That
 * handler loads tables under a database node, or columns under a deeper node, replacing any
 * children already there. The other BindRoot shows one named database with its tables loaded at
 * once and wires no handler. Each node's Tag holds the DataRow it was built from.
 */
using System.Data;
using System.Windows.Forms;
using SelviRa.DBUtility;
using SelviRa.Utility;

namespace SelviRa.Core
{
    /// <summary>
    /// TreeView操作类
    /// </summary>
    public class TreeViewControl
    {
        private DBPersistent m_dbPersistent;
        private TreeView m_tvw;
        private bool m_checkBoxes = false;
        private bool m_isNodeClick = true;

        /// <summary>
        /// TreeView操作类
        /// </summary>
        /// <param name="dbPersistent">DBPersistent</param>
        /// <param name="tvw">TreeView</param>
        /// <param name="checkBoxes">checkBoxes</param>
        public TreeViewControl(DBPersistent dbPersistent, TreeView tvw, bool checkBoxes)
        {
            m_checkBoxes = checkBoxes;
            // A null argument falls back to the factory's default persistence object.
            m_dbPersistent = dbPersistent ?? DBFactory.Instance.GetPersistent();

            m_tvw = tvw;
            // The checkbox setting is applied to the tree immediately.
            m_tvw.CheckBoxes = checkBoxes;
        }

        /// <summary>
        /// IsNodeClick
        /// </summary>
        public bool IsNodeClick
        {
            get { return m_isNodeClick; }
            set { m_isNodeClick = value; }
        }

        /// <summary>
        /// 加载树状结构
        /// </summary>
        public void BindRoot()
        {
            DataTable dt = m_dbPersistent.GetDbList();
            foreach (DataRow row in dt.Rows)
            {
                TreeNode node = new TreeNode();
                node.Tag = row;
                node.Text = row["database_name"].ToString();
                m_tvw.Nodes.Add(node);
            }

            // IsNodeClick must be set before this call; when it is false, double-clicking loads
            // nothing.
            if (!IsNodeClick)
                return;

            m_tvw.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeView_NodeMouseDoubleClick);
        }

        private void AddChildNode(TreeNode pNode, DataTable childTable, string[] nodeLevel)
        {
            foreach (DataRow row in childTable.Rows)
            {
                TreeNode node = new TreeNode();
                node.Tag = row;

                // One path segment means the parent is a database node, so the rows are tables;
                // any deeper parent gets column rows instead.
                if (nodeLevel.Length == 1)
                {
                    node.Text = row["TABLE_NAME"].ToString();
                    node.ToolTipText = row["TABLE_NAME"].ToString();
                    node.ImageIndex = 1;
                    node.SelectedImageIndex = 1;
                }
                else
                {
                    node.Text = row["COLUMN_NAME"].ToString();
                    // The tooltip shows the type, then the name, joined by a full-width colon; for
                    // example "int：Id".
                    node.ToolTipText = row["COLUMN_TYPE"].ToString() + "：" + row["COLUMN_NAME"].ToString();
                    node.ImageIndex = 2;
                    node.SelectedImageIndex = 2;
                }
                pNode.Nodes.Add(node);
            }
        }

        private void TreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeView tvw = (TreeView)sender;
            // Works on the tree's selected node rather than the node given in the event args.
            TreeNode pNode = tvw.SelectedNode;

            TreeNodeMouseClick(pNode);
        }

        private void TreeNodeMouseClick(TreeNode node)
        {
            DataTable childTable;
            // Clearing the children first lets repeated double-clicks reload them without adding
            // duplicates.
            node.Nodes.Clear();
            // Depth is the number of segments in the node's full path split on backslash; for
            // example "Db\Orders" gives two segments, which marks a table node.
            string[] nodeLevel = CuttingString.Instance.CuttingStr(node.FullPath, '\\');
            if (nodeLevel.Length == 1)
            {
                // The database node's text is stored in the global CurrentTable before that
                // database's tables are loaded.
                DBEntity.CurrentTable = node.Text.Trim();
                childTable = m_dbPersistent.GetTableList(node.Text.Trim());
                AddChildNode(node, childTable, nodeLevel);
            }
            else
            {
                // Any node below a database, whether a table or a column, is queried for columns
                // using its own text.
                childTable = m_dbPersistent.GetCloumnList(node.Text.Trim());
                AddChildNode(node, childTable, nodeLevel);
            }
        }

        /// <summary>
        /// 加载树状结构
        /// </summary>
        public void BindRoot(string dbname)
        {
            // A one-row table lets the node-building loop run exactly once, so pNode is set before
            // it is used below.
            DataTable initDt = new DataTable();
            initDt.Columns.Add("name", typeof(string));
            DataRow initDr = initDt.NewRow();
            initDr["name"] = dbname;
            initDt.Rows.Add(initDr);

            TreeNode pNode = null;
            //BindRoot
            foreach (DataRow row in initDt.Rows)
            {
                pNode = new TreeNode();
                pNode.Tag = row;
                pNode.Text = row["name"].ToString();
                m_tvw.Nodes.Add(pNode);
            }

            //BindChild
            DataTable childTable = m_dbPersistent.GetTableList(dbname);
            // Tables are added immediately, with the same text, tooltip and image as in the
            // double-click path.
            AddChildNode(pNode, childTable);
        }

        private void AddChildNode(TreeNode pNode, DataTable childTable)
        {
            foreach (DataRow row in childTable.Rows)
            {
                TreeNode node = new TreeNode();
                node.Tag = row;
                node.Text = row["TABLE_NAME"].ToString();
                node.ToolTipText = row["TABLE_NAME"].ToString();
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                pNode.Nodes.Add(node);
            }
        }
    }
}
