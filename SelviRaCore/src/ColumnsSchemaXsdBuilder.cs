/*
 * Builds the schema body for the 005 message, in which ROOT holds one EXTERNAL_RECORD element.
 * That element's children come from the inherited BuildColumnElements, applied to the DataTable
 * that Persistence.GetCloumnList returns for EXTERNAL_RECORD.
 */
using System.Text;
using System.Data;
using SelviRa.Entity;
using SelviRa.Utility;
using SelviRa.DBUtility;
using SelviRa.ConvertObject;

namespace SelviRa.Core
{
    /// <summary>
    /// 生成005报文的XSD定义
    /// </summary>
    public class ColumnsSchemaXsdBuilder : BuildDRASAVELXsd
    {
        public ColumnsSchemaXsdBuilder(string fileName) : base(fileName)
        {
        }

        private string BuildXsdEXTERNAL_RECORD()
        {
            StringBuilder sb = new StringBuilder();

            // The leading spaces are fixed by nesting depth (eight here, under ROOT's two) so the
            // output indents consistently. xs:all lets the column elements appear in any order,
            // each at most once.
            sb.Append("        <xs:element name=\"EXTERNAL_RECORD\">\n");
            sb.Append("          <xs:complexType>\n");
            sb.Append("            <xs:all>\n");
            sb.Append(BuildEXTERNAL_RECORD());
            sb.Append("            </xs:all>\n");
            sb.Append("          </xs:complexType>\n");
            sb.Append("        </xs:element>\n");

            return sb.ToString();
        }

        private string BuildEXTERNAL_RECORD()
        {
            DataTable dt = Persistence.GetCloumnList("EXTERNAL_RECORD");
            return BuildColumnElements(dt);
        }

        /// <summary>
        /// The element has no minOccurs or maxOccurs, so EXTERNAL_RECORD must occur exactly once
        /// inside ROOT.
        /// </summary>
        protected override string BuildSchemaBody()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  <xs:element name=\"ROOT\">\n");
            sb.Append("    <xs:complexType>\n");
            sb.Append("      <xs:sequence>\n");
            sb.Append(BuildXsdEXTERNAL_RECORD());
            sb.Append("      </xs:sequence>\n");
            sb.Append("    </xs:complexType>\n");
            sb.Append("  </xs:element>\n");
            return sb.ToString();
        }
    }
}
