/*
 * Checks the XSD and SQL output of the generators on temporary databases made by StandInServer.
 * One test nests Orders under Customer in a TreeView and reads back the file GenerateSchema
 * writes. Another parses TwoTableSchemaXsdBuilder's text, and a third spot-checks the SQL Server
 * procedures and which generator the factory picks per type. Each test connects first because the
 * generators read through DBFactory's current reader.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SelviRa.Core;
using SelviRa.DBUtility;
using Xunit;

namespace SelviRaTests
{
    public class GenerateTests
    {
        private static readonly XNamespace Xs = "http://www.w3.org/2001/XMLSchema";

        /// <summary>
        /// Goes to complexType, takes its first child group and that group's xs:element children,
        /// and gives each as name:type. An element without a type attribute yields its name and an
        /// empty type, as with the nested Orders.
        /// </summary>
        private static string[] Elements(XElement parent)
        {
            return parent.Element(Xs + "complexType").Elements().First().Elements(Xs + "element")
                .Select(e => e.Attribute("name").Value + ":" + (string)e.Attribute("type")).ToArray();
        }

        [Fact]
        public void GenerateSchema_writes_the_root_table_and_its_child_table_as_nested_elements()
        {
            using (StandInServer server = new StandInServer())
            using (TreeView tvw = new TreeView())
            {
                server.CreateDatabase("shop", StandInServer.Shop);
                server.Connect("shop");
                // The child node makes Orders an element nested inside the Customer-based root
                // element.
                tvw.Nodes.Add("Customer").Nodes.Add("Orders");
                string file = Path.Combine(server.Folder, "shop.xsd");

                new GenerateSchema(tvw, file, "CustomerRoot", "http://shop", "http://shop").Generate();

                XElement root = XDocument.Load(file).Root.Element(Xs + "element");
                Assert.Equal("CustomerRoot", root.Attribute("name").Value);
                // The root element takes the third constructor argument as its name rather than
                // the table name. It lists Customer's columns followed by the child table.
                Assert.Equal(new[] { "Id:xs:Int32", "Name:xs:string", "Joined:xs:DateTime", "Balance:xs:decimal", "Orders:" }, Elements(root));
                XElement orders = root.Descendants(Xs + "element").Single(e => e.Attribute("name").Value == "Orders");
                Assert.Equal(new[] { "OrderId:xs:Int32", "CustomerId:xs:Int32", "Amount:xs:decimal" }, Elements(orders));
            }
        }

        [Fact]
        public void DRASAVEL_builder_gives_a_schema_with_the_columns_of_its_tables()
        {
            using (StandInServer server = new StandInServer())
            {
                // The builder's expected elements below come from these two tables, in this order.
                server.CreateDatabase("exchange",
                    "CREATE TABLE EXTERNAL_RECORD (RECORD_ID int PRIMARY KEY, SENDER varchar(20));" +
                    "CREATE TABLE EXCHANGE_CDN_SG (SG_ID int PRIMARY KEY, WEIGHT money);");
                server.Connect("exchange");

                XElement schema = XDocument.Parse(new TwoTableSchemaXsdBuilder("DRASAVEL003").BuildCode()).Root;

                Assert.Equal("DRASAVEL003", schema.Attribute("id").Value);
                // Each xs:all group holds the columns of one table.
                XElement[] records = schema.Descendants(Xs + "all").ToArray();
                Assert.Equal("RECORD_ID:xs:Int32 SENDER:xs:string", string.Join(" ", records[0].Elements().Select(e => e.Attribute("name").Value + ":" + e.Attribute("type").Value)));
                Assert.Equal("SG_ID:xs:Int32 WEIGHT:xs:decimal", string.Join(" ", records[1].Elements().Select(e => e.Attribute("name").Value + ":" + e.Attribute("type").Value)));
            }
        }

        [Fact]
        public void MakeProcedure_builds_insert_update_and_delete_of_each_table()
        {
            using (StandInServer server = new StandInServer())
            {
                server.CreateDatabase("shop", StandInServer.Shop);
                // No catalog is given here; the generator names the database itself when it lists
                // tables.
                server.Connect(null);

                string code = GenerateFactory.Instance.MakeProcedure(DbType.Mssql, "shop").BuildCode();

                // Insert declares every column with its unsized type, while Delete further down
                // declares only the key.
                Assert.Contains("CREATE PROCEDURE Customer_Insert\r\n    @Id int,\r\n    @Name varchar,\r\n    @Joined datetime,\r\n    @Balance money\r\nAS\r\n" +
                    "    INSERT INTO Customer (Id, Name, Joined, Balance) VALUES (@Id, @Name, @Joined, @Balance)\r\nGO\r\n", code);
                Assert.Contains("    UPDATE Orders SET CustomerId = @CustomerId, Amount = @Amount WHERE OrderId = @OrderId\r\n", code);
                Assert.Contains("CREATE PROCEDURE Orders_Delete\r\n    @OrderId int\r\nAS\r\n    DELETE FROM Orders WHERE OrderId = @OrderId\r\n", code);
                // Splitting on the header counts procedures: two tables with three each make six.
                Assert.Equal(6, code.Split(new[] { "CREATE PROCEDURE" }, System.StringSplitOptions.None).Length - 1);

                Assert.IsType<GenerateProcedureOracle>(GenerateFactory.Instance.MakeProcedure(DbType.Oracle, "shop"));
                // The factory has no procedure generator for Class and returns null.
                Assert.Null(GenerateFactory.Instance.MakeProcedure(DbType.Class, "shop"));
            }
        }
    }
}
