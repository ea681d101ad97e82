/*
 * Builds an XSD document as text. BuildCode writes the XML declaration and an xs:schema element
 * whose id is the name given to the constructor, then appends what the subclass's BuildSchemaBody
 * returns, then closes the schema. Subclasses read the database through Persistence and can turn a
 * column list into element lines with BuildColumnElements.
 */
using System.Data;
using System.Text;
using SelviRa.ConvertObject;
using SelviRa.DBUtility;

namespace SelviRa.Core
{
    /// <summary>
    /// DRASAVEL报文XSD生成器抽象类
    /// </summary>
    public abstract class BuildDRASAVELXsd : IBuilder
    {
        private string m_name;

        /// <summary>
        /// DRASAVEL报文XSD生成器
        /// </summary>
        /// <param name="name">Schema名</param>
        protected BuildDRASAVELXsd(string name)
        {
            m_name = name;
        }

        /// <summary>
        /// 当前数据库类型的数据库访问对象
        /// </summary>
        protected DBPersistent Persistence
        {
            // The getter asks DBFactory on every read and keeps nothing, so it follows the
            // database settings that are current at the time of the call.
            get { return DBFactory.Instance.GetPersistent(); }
        }

        /// <summary>
        /// 生成Schema主体
        /// </summary>
        protected abstract string BuildSchemaBody();

        /// <summary>
        /// 按字段列表生成元素，每个字段一行
        /// </summary>
        /// <param name="dt">字段列表</param>
        protected string BuildColumnElements(DataTable dt)
        {
            ITypeConvert typeConvert = GenerateFactory.Instance.MakeTypeConvert();
            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in dt.Rows)
            {
                // COLUMN_TYPE is mapped by the type converter to the name written after "xs:". The
                // tests show a SENDER varchar column becoming <xs:element name="SENDER"
                // type="xs:string" /> and an int column becoming xs:Int32.
                string dataType = typeConvert.Convert(row["COLUMN_TYPE"].ToString());
                sb.Append(string.Format("              <xs:element name=\"{0}\" type=\"xs:{1}\" />\n", row["COLUMN_NAME"], dataType));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 生成代码
        /// </summary>
        public string BuildCode()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n");
            // m_name becomes the schema id, e.g. "DRASAVEL003".
            sb.Append(string.Format("<xs:schema id=\"{0}\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">\n", m_name));
            sb.Append(BuildSchemaBody());
            sb.Append("</xs:schema>\n");
            return sb.ToString();
        }
    }
}
