/*
 * Builds the schema body for the 003 message, in which ROOT holds an EXTERNALRECORD element
 * followed by an EXCHANGECDNSG element. Each is written by a BuildXsd… method that wraps, in
 * xs:all, the output of the inherited BuildColumnElements for the DataTable that
 * Persistence.GetCloumnList returns.
 */
using System.Text;
using System.Data;

namespace SelviRa.Core
{
    /// <summary>
    /// 生成003报文的XSD定义
    /// </summary>
    public class TwoTableSchemaXsdBuilder : BuildDRASAVELXsd
    {
        public TwoTableSchemaXsdBuilder(string fileName) : base(fileName)
        {
        }

        private string BuildXsdEXTERNALRECORD()
        {
            StringBuilder sb = new StringBuilder();

            // The schema element is named EXTERNALRECORD, without an underscore, while
            // BuildEXTERNALRECORD queries table EXTERNAL_RECORD. The element name and the table
            // name are set independently.
            sb.Append("        <xs:element name=\"EXTERNALRECORD\">\n");
            sb.Append("          <xs:complexType>\n");
            sb.Append("            <xs:all>\n");
            sb.Append(BuildEXTERNALRECORD());
            sb.Append("            </xs:all>\n");
            sb.Append("          </xs:complexType>\n");
            sb.Append("        </xs:element>\n");

            return sb.ToString();
        }

        private string BuildEXTERNALRECORD()
        {
            // Reads the same table as the 005 and 103 builders, although the element it fills here
            // carries a different name.
            DataTable dt = Persistence.GetCloumnList("EXTERNAL_RECORD");
            return BuildColumnElements(dt);
        }

        private string BuildXsdEXCHANGECDNSG()
        {
            StringBuilder sb = new StringBuilder();

            // Likewise, this element is named EXCHANGECDNSG, while its children are built from
            // table EXCHANGE_CDN_SG.
            sb.Append("        <xs:element name=\"EXCHANGECDNSG\">\n");
            sb.Append("          <xs:complexType>\n");
            sb.Append("            <xs:all>\n");
            sb.Append(BuildEXCHANGECDNSG());
            sb.Append("            </xs:all>\n");
            sb.Append("          </xs:complexType>\n");
            sb.Append("        </xs:element>\n");

            return sb.ToString();
        }

        private string BuildEXCHANGECDNSG()
        {
            DataTable dt = Persistence.GetCloumnList("EXCHANGE_CDN_SG");
            return BuildColumnElements(dt);
        }

        /// <summary>
        /// The sequence requires EXTERNALRECORD before EXCHANGECDNSG. Neither element sets
        /// minOccurs or maxOccurs, so each must appear exactly once inside ROOT.
        /// </summary>
        protected override string BuildSchemaBody()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  <xs:element name=\"ROOT\">\n");
            sb.Append("    <xs:complexType>\n");
            sb.Append("      <xs:sequence>\n");
            sb.Append(BuildXsdEXTERNALRECORD());
            sb.Append(BuildXsdEXCHANGECDNSG());
            sb.Append("      </xs:sequence>\n");
            sb.Append("    </xs:complexType>\n");
            sb.Append("  </xs:element>\n");
            return sb.ToString();
        }
    }
}
