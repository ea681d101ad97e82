/*
 * Builds the schema body for the 103 message, in which ROOT holds four record elements in a fixed
 * order: EXTERNAL_RECORD, EXCHANGE_CDN_CNSG, EXCHANGE_CDN_GDS, then EXCHANGE_CDN_CNTR. Each record
 * comes from a pair of methods. A BuildXsd… method writes the element with its complexType and
 * xs:all wrapper. The matching Build… method fetches that table's DataTable through
 * Persistence.GetCloumnList and turns it into inner elements with the inherited
 * BuildColumnElements.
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
    /// 生成103报文的XSD定义
    /// </summary>
    public class MultiTableSchemaXsdBuilder : BuildDRASAVELXsd
    {
        public MultiTableSchemaXsdBuilder(string fileName) : base(fileName)
        {
        }

        private string BuildXsdEXTERNAL_RECORD()
        {
            StringBuilder sb = new StringBuilder();

            // The indentation is hard-coded to eight spaces so it sits under ROOT's xs:sequence.
            // Inside xs:all the column elements may appear in any order, each at most once.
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
            // The table name queried is the same as the element name written above, but the two
            // are separate literals, so renaming one leaves the other unchanged.
            DataTable dt = Persistence.GetCloumnList("EXTERNAL_RECORD");
            return BuildColumnElements(dt);
        }

        private string BuildXsdEXCHANGE_CDN_CNSG()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("        <xs:element name=\"EXCHANGE_CDN_CNSG\">\n");
            sb.Append("          <xs:complexType>\n");
            sb.Append("            <xs:all>\n");
            sb.Append(BuildEXCHANGE_CDN_CNSG());
            sb.Append("            </xs:all>\n");
            sb.Append("          </xs:complexType>\n");
            sb.Append("        </xs:element>\n");

            return sb.ToString();
        }
        private string BuildEXCHANGE_CDN_CNSG()
        {
            // Same pattern as EXTERNAL_RECORD: the DataTable for EXCHANGE_CDN_CNSG becomes the
            // xs:all content.
            DataTable dt = Persistence.GetCloumnList("EXCHANGE_CDN_CNSG");
            return BuildColumnElements(dt);
        }

        private string BuildXsdEXCHANGE_CDN_GDS()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("        <xs:element name=\"EXCHANGE_CDN_GDS\">\n");
            sb.Append("          <xs:complexType>\n");
            sb.Append("            <xs:all>\n");
            sb.Append(BuildEXCHANGE_CDN_GDS());
            sb.Append("            </xs:all>\n");
            sb.Append("          </xs:complexType>\n");
            sb.Append("        </xs:element>\n");

            return sb.ToString();
        }
        private string BuildEXCHANGE_CDN_GDS()
        {
            // The EXCHANGE_CDN_GDS element's children are whatever BuildColumnElements produces
            // for this table's DataTable.
            DataTable dt = Persistence.GetCloumnList("EXCHANGE_CDN_GDS");
            return BuildColumnElements(dt);
        }
        private string BuildXsdEXCHANGE_CDN_CNTR()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("        <xs:element name=\"EXCHANGE_CDN_CNTR\">\n");
            sb.Append("          <xs:complexType>\n");
            sb.Append("            <xs:all>\n");
            sb.Append(BuildEXCHANGE_CDN_CNTR());
            sb.Append("            </xs:all>\n");
            sb.Append("          </xs:complexType>\n");
            sb.Append("        </xs:element>\n");

            return sb.ToString();
        }
        private string BuildEXCHANGE_CDN_CNTR()
        {
            // The EXCHANGE_CDN_CNTR element's children are produced from this table's DataTable in
            // the same way.
            DataTable dt = Persistence.GetCloumnList("EXCHANGE_CDN_CNTR");
            return BuildColumnElements(dt);
        }
        /// <summary>
        /// xs:sequence makes instance documents list the four records in the order of the Append
        /// calls below. Reordering those calls changes the required order. None of the elements
        /// sets minOccurs or maxOccurs, so each must appear exactly once.
        /// </summary>
        protected override string BuildSchemaBody()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  <xs:element name=\"ROOT\">\n");
            sb.Append("    <xs:complexType>\n");
            sb.Append("      <xs:sequence>\n");
            sb.Append(BuildXsdEXTERNAL_RECORD());
            sb.Append(BuildXsdEXCHANGE_CDN_CNSG());
            sb.Append(BuildXsdEXCHANGE_CDN_GDS());
            sb.Append(BuildXsdEXCHANGE_CDN_CNTR());
            sb.Append("      </xs:sequence>\n");
            sb.Append("    </xs:complexType>\n");
            sb.Append("  </xs:element>\n");
            return sb.ToString();
        }
    }
}
