/*
 * Runs the library from the console against a server folder and database given as arguments. It
 * sets DBEntity for the Mssql type, initializes and prints whether the reader connects. It prints
 * databases and tables through TreeViewControl, has GenerateSchema write DATABASE.xsd in the
 * folder from the table names, prints four DRASAVEL schemas, then prints the SQL Server procedures
 * for the database.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SelviRa.Core;
using SelviRa.DBUtility;

namespace Example
{
    /// <summary>
    /// A caller of the library: Example.exe SERVER_FOLDER DATABASE, on the stand-in server.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string folder = args[0];
            string database = args[1];

            // All DBEntity fields must be set before Initialize, which builds the connection
            // string from them. The reader is taken only afterwards.
            DBEntity.CurrentDbType = DbType.Mssql.ToString();
            DBEntity.Server = folder;
            DBEntity.CurrentDB = database;
            DBEntity.Uid = "sa";
            DBEntity.Password = "";
            DBUtiity.Instance.Initialize();
            DBPersistent persistent = DBFactory.Instance.GetPersistent();
            Console.WriteLine("IsConnected: " + persistent.IsConnected);

            TreeView databases = new TreeView();
            new TreeViewControl(persistent, databases, false).BindRoot();
            foreach (TreeNode node in databases.Nodes)
                Console.WriteLine("Database: " + node.Text);

            TreeView tables = new TreeView();
            new TreeViewControl(persistent, tables, false).BindRoot(database);
            TreeView schemaTree = new TreeView();
            // BindRoot(database) gives a single root holding the tables, which is why the loop
            // reads Nodes[0].Nodes.
            foreach (TreeNode node in tables.Nodes[0].Nodes)
            {
                Console.WriteLine("Table: " + node.Text);
                // Tables are added flat as top-level nodes, with no child tables under any of
                // them.
                schemaTree.Nodes.Add(node.Text);
            }

            string file = Path.Combine(folder, database + ".xsd");
            new GenerateSchema(schemaTree, file, database, "http://example", "http://example").Generate();
            Console.WriteLine("XSD: " + file);

            IBuilder[] builders =
            {
                new TwoTableSchemaXsdBuilder("DRASAVEL003"),
                new ColumnsSchemaXsdBuilder("DRASAVEL005"),
                new BuildDRASAVELXsd_DRASAVEL101("DRASAVEL101"),
                new MultiTableSchemaXsdBuilder("DRASAVEL103")
            };
            foreach (IBuilder builder in builders)
                Console.WriteLine(builder.BuildCode());

            Console.WriteLine(GenerateFactory.Instance.MakeProcedure(DbType.Mssql, database).BuildCode());
        }
    }
}
