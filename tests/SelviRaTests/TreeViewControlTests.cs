/*
 * Drives TreeViewControl on in-memory TreeViews over a temporary server. BindRoot with no argument
 * lists the databases, and with a name it gives one root holding that database's tables.
 * Double-clicks load the next level of a node. The reader argument is null in these tests, and
 * DBEntity is set through Connect beforehand.
 */
using System.Linq;
using System.Windows.Forms;
using SelviRa.Core;
using Xunit;

namespace SelviRaTests
{
    public class TreeViewControlTests
    {
        /// <summary>Raises NodeMouseDoubleClick as Windows Forms does on a double-click.</summary>
        private sealed class ClickableTreeView : TreeView
        {
            public void DoubleClickNode(TreeNode node)
            {
                // SelectedNode is set before the event is raised, as a mouse double-click would
                // leave it.
                SelectedNode = node;
                OnNodeMouseDoubleClick(new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
            }
        }

        private static string[] Texts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().Select(node => node.Text).ToArray();
        }

        [Fact]
        public void BindRoot_lists_databases_and_double_clicks_open_tables_then_columns()
        {
            using (StandInServer server = new StandInServer())
            using (ClickableTreeView tvw = new ClickableTreeView())
            {
                server.CreateDatabase("shop", StandInServer.Shop);
                server.CreateDatabase("archive", "CREATE TABLE Note (Id int PRIMARY KEY)");
                server.Connect(null);

                new TreeViewControl(null, tvw, false).BindRoot();
                Assert.Equal(new[] { "archive", "shop" }, Texts(tvw.Nodes));

                TreeNode shop = tvw.Nodes[1];
                tvw.DoubleClickNode(shop);
                Assert.Equal(new[] { "Customer", "Orders" }, Texts(shop.Nodes));
                // A second double-click on shop leaves the same two children, so its tables are
                // not added twice.
                tvw.DoubleClickNode(shop);
                Assert.Equal(new[] { "Customer", "Orders" }, Texts(shop.Nodes));

                TreeNode customer = shop.Nodes[0];
                tvw.DoubleClickNode(customer);
                Assert.Equal(new[] { "Id", "Name", "Joined", "Balance" }, Texts(customer.Nodes));
                // A column's tooltip is its type, a full-width colon and its name.
                Assert.Equal("varchar：Name", customer.Nodes[1].ToolTipText);
            }
        }

        [Fact]
        public void BindRoot_of_a_database_gives_one_root_holding_its_tables()
        {
            using (StandInServer server = new StandInServer())
            using (TreeView tvw = new TreeView())
            {
                server.CreateDatabase("shop", StandInServer.Shop);
                server.Connect(null);

                new TreeViewControl(null, tvw, false).BindRoot("shop");

                // The only root is named after the database, and its children are the tables.
                Assert.Equal(new[] { "shop" }, Texts(tvw.Nodes));
                Assert.Equal(new[] { "Customer", "Orders" }, Texts(tvw.Nodes[0].Nodes));
            }
        }
    }
}
