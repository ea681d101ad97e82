/*
 * Writes an XML Schema file that describes the database tables shown in a TreeView. Each top-level
 * tree node is looked up as a table, and its columns become typed elements in a sequence under an
 * element given the root name. Child nodes are added recursively as nested elements, each with its
 * own column sequence. Column types are mapped to XML Schema type names by the converter chosen at
 * construction. The result is written to the file path with the xs, b and default namespace
 * prefixes.
 */
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

using SelviRa.ConvertObject;

namespace SelviRa.Core
{
    /// <summary>
    /// 生成Schema
    /// </summary>
    public class GenerateSchema : GenerateObject
    {
        /// <summary>
        /// Converted column types are qualified with this namespace, so they are written under the
        /// xs prefix.
        /// </summary>
        private const string XmlSchemaNamespace = "http://www.w3.org/2001/XMLSchema";
        private const string BizTalkNamespace = "http://schemas.microsoft.com/BizTalk/2003";
        private ITypeConvert m_typeConvert;
        private TreeView m_tvw;
        private string m_filePath;
        private string m_source;
        private string m_nameSpace;
        private string m_targetNamespace;

        /// <summary>
        /// 生成Schema
        /// </summary>
        /// <param name="tvw">TreeView</param>
        /// <param name="filePath">生成Schema路径</param>
        /// <param name="source">根元素名</param>
        /// <param name="nameSpace">命名空间</param>
        /// <param name="targetNamespace">TargetNamespace</param>
        public GenerateSchema(TreeView tvw, string filePath, string source, string nameSpace, string targetNamespace)
        {
            m_tvw = tvw;
            m_filePath = filePath;
            // Null becomes empty, so each top-level element still gets a non-null name.
            m_source = string.IsNullOrEmpty(source) ? "" : source;
            // The converter depends on the database type that is current at construction; changing
            // that type later does not affect this instance.
            m_typeConvert = GenerateFactory.Instance.MakeTypeConvert();
            this.NameSpace = nameSpace;
            this.TargetNamespace = targetNamespace;
        }

        /// <summary>
        /// 命名空间
        /// </summary>
        public string NameSpace
        {
            get { return m_nameSpace; }
            set { m_nameSpace = value; }
        }

        /// <summary>
        /// TargetNamespace
        /// </summary>
        public string TargetNamespace
        {
            get { return m_targetNamespace; }
            set { m_targetNamespace = value; }
        }

        private XmlNamespaceManager CreateNamespaceManager()
        {
            XmlNamespaceManager manager = GenerateFactory.Instance.CreateXmlNamespaceManager();
            manager.AddNamespace("xs", XmlSchemaNamespace);
            manager.AddNamespace("b", BizTalkNamespace);
            // The empty prefix makes NameSpace the default namespace in the written output.
            manager.AddNamespace(string.Empty, NameSpace);

            return manager;
        }

        private XmlSchema CreateXmlSchema()
        {
            XmlSchema schema = GenerateFactory.Instance.CreateXmlSchema();
            // Local elements belong to the target namespace, while attributes stay unqualified.
            schema.ElementFormDefault = XmlSchemaForm.Qualified;
            schema.AttributeFormDefault = XmlSchemaForm.Unqualified;
            schema.TargetNamespace = TargetNamespace;

            return schema;
        }

        private XmlSchemaElement CreateSchemaElement(string name)
        {
            XmlSchemaElement element = GenerateFactory.Instance.CreateXmlSchemaElement();
            element.Name = name;

            return element;
        }

        private XmlSchemaElement CreateSchemaElement(string name, XmlQualifiedName xmlQualifiedName, string minOccursString, string maxOccursString)
        {
            XmlSchemaElement element = GenerateFactory.Instance.CreateXmlSchemaElement();
            element.Name = name;
            // A null type name leaves SchemaTypeName unset, so the caller can attach an anonymous
            // complex type instead.
            if (xmlQualifiedName != null)
                element.SchemaTypeName = xmlQualifiedName;
            element.MinOccursString = minOccursString;
            // A null or empty maximum leaves MaxOccurs at its default of 1; every caller here
            // passes "1" and "", which gives elements that occur exactly once.
            if (!string.IsNullOrEmpty(maxOccursString))
                element.MaxOccursString = maxOccursString;

            return element;
        }

        /// <summary>
        /// 生成Xml文件
        /// </summary>
        public override void Generate()
        {
            XmlNamespaceManager manager = CreateNamespaceManager();
            XmlSchema schema = CreateXmlSchema();

            //构建Schema
            if (m_tvw != null
                && m_tvw.Nodes.Count > 0)
            {
                foreach (TreeNode node in m_tvw.Nodes)
                {
                    // Every top-level node gets an element named with m_source, not with the
                    // node's text.
                    XmlSchemaElement element = CreateSchemaElement(m_source);
                    XmlSchemaComplexType complexType = GenerateFactory.Instance.CreateXmlSchemaComplexType();
                    XmlSchemaSequence sequence = GenerateFactory.Instance.CreateXmlSchemaSequence();

                    //获取节点下的Module
                    DataTable columns = Persistence.GetCloumnList(node.Text.Trim());
                    // A node whose table has no columns is skipped, and its children are skipped
                    // with it.
                    if (columns == null
                        || columns.Rows.Count <= 0)
                    {
                        continue;
                    }

                    //构建子节点
                    foreach (DataRow row in columns.Rows)
                    {
                        // The row's column type is mapped to a schema type name, and the column
                        // name becomes the element name.
                        string dataType = m_typeConvert.Convert(row["COLUMN_TYPE"].ToString());
                        XmlSchemaElement childElement = CreateSchemaElement(row["COLUMN_NAME"].ToString(), new XmlQualifiedName(dataType, XmlSchemaNamespace), "1", "");
                        sequence.Items.Add(childElement);
                    }
                    complexType.Particle = sequence;
                    element.SchemaType = complexType;
                    // Nested child elements are appended to this sequence after this node's column
                    // elements.
                    AddChildNode(node, sequence);

                    schema.Items.Add(element);
                }
            }

            //输出Schema
            using (XmlWriter writer = XmlWriter.Create(m_filePath))
            {
                schema.Write(writer, manager);
                writer.Flush();
            }
        }

        /// <summary>
        /// Each child that has columns becomes an element with no type name, holding an anonymous
        /// complex type whose sequence lists its columns. The child's own children then recurse
        /// into that sequence. For example, root A with child B gives the m_source element A's
        /// columns followed by element B, which holds B's columns. Recursion stops at nodes that
        /// have no children.
        /// </summary>
        private void AddChildNode(TreeNode node, XmlSchemaSequence sequence)
        {
            if (node == null
                || node.Nodes.Count <= 0)
            {
                return;
            }

            foreach (TreeNode child in node.Nodes)
            {
                DataTable columns = Persistence.GetCloumnList(child.Text.Trim());
                if (columns == null
                    || columns.Rows.Count <= 0)
                {
                    // A child without columns drops its whole subtree from the schema.
                    continue;
                }

                XmlSchemaElement childElement = CreateSchemaElement(child.Text.Trim(), null, "1", "");
                sequence.Items.Add(childElement);

                XmlSchemaComplexType childComplexType = GenerateFactory.Instance.CreateXmlSchemaComplexType();
                XmlSchemaSequence childSequence = GenerateFactory.Instance.CreateXmlSchemaSequence();
                //构建子节点
                foreach (DataRow row in columns.Rows)
                {
                    string dataType = m_typeConvert.Convert(row["COLUMN_TYPE"].ToString());
                    XmlSchemaElement element = CreateSchemaElement(row["COLUMN_NAME"].ToString(), new XmlQualifiedName(dataType, XmlSchemaNamespace), "1", "");
                    childSequence.Items.Add(element);
                }
                childComplexType.Particle = childSequence;
                childElement.SchemaType = childComplexType;
                AddChildNode(child, childSequence);
            }
        }
    }
}
