/*
 * Produces the body of an XML Schema as text: four complexType definitions named COMM, RESULT,
 * RESULTLIST and SEARCH. Each one wraps an xs:sequence filled with element text that the inherited
 * BuildColumnElements builds from the column list of one fixed table, fetched through
 * Persistence.GetCloumnList. BuildSchemaBody overrides the base class member and joins the four
 * sections, with blank lines around them.
 */
using System.Text;
using System.Data;
using System.Xml.Serialization;
using SelviRa.Utility;
using SelviRa.DBUtility;

namespace SelviRa.Core
{
    public class BuildDRASAVELXsd_DRASAVEL101 : BuildDRASAVELXsd
    {
        /// <summary>
        /// The table name goes only to the base class; none of the four sections below reads it.
        /// </summary>
        public BuildDRASAVELXsd_DRASAVEL101(string tableName)
            : base(tableName)
        {
        }

        private string GetHead()
        {
            StringBuilder strCode = new StringBuilder();

            // The line breaks and tab indents shape only the layout of the text, not the meaning
            // of the schema.
            strCode.Append("\r\n");
            strCode.Append("\t\t\t<xs:complexType name=\"COMM\">\r\n");
            strCode.Append("\t\t\t<xs:sequence>\r\n"); 
            // The column elements go between the xs:sequence tags, so this type's content is
            // exactly the element text built for the CMM1000Info columns.
            strCode.Append(this.GetHead_CMM1000Info());
            strCode.Append("\t\t\t</xs:sequence>\r\n");
            strCode.Append("\t\t\t</xs:complexType>\r\n");
            strCode.Append("\r\n");

            return strCode.ToString();

        }

        private string GetHead_CMM1000Info()
        {
            // The table name is fixed here rather than taken from the constructor, so COMM is the
            // same whichever table this builder was created for.
            DataTable dt = Persistence.GetCloumnList("CMM1000Info");
            return this.BuildColumnElements(dt);
        }

        private string GetResult()
        {
            StringBuilder strCode = new StringBuilder();

            strCode.Append("\r\n");
            strCode.Append("\t\t\t<xs:complexType name=\"RESULT\">\r\n");
            strCode.Append("\t\t\t<xs:sequence>\r\n");
            strCode.Append(this.GetResult_HeadInfo());
            strCode.Append("\t\t\t</xs:sequence>\r\n");
            strCode.Append("\t\t\t</xs:complexType>\r\n");
            strCode.Append("\r\n");

            return strCode.ToString();
        }

        private string GetResult_HeadInfo()
        {
            DataTable dt = Persistence.GetCloumnList("CMM1080Head");
            return this.BuildColumnElements(dt);
        }


        private string GetResultList()
        {
            StringBuilder strCode = new StringBuilder();

            strCode.Append("\r\n");
            strCode.Append("\t\t\t<xs:complexType name=\"RESULTLIST\">\r\n");
            strCode.Append("\t\t\t<xs:sequence>\r\n");
            strCode.Append(this.GetResultList_InnerInfo());
            strCode.Append("\t\t\t</xs:sequence>\r\n");
            strCode.Append("\t\t\t</xs:complexType>\r\n");
            strCode.Append("\r\n");

            return strCode.ToString();
        }

        /// <summary>
        /// The list section and the single-result section read different tables, CMM1080List and
        /// CMM1080Head, so their elements can differ.
        /// </summary>
        private string GetResultList_InnerInfo()
        {
            DataTable dt = Persistence.GetCloumnList("CMM1080List");
            return this.BuildColumnElements(dt);
        }


        private string GetInput()
        {
            StringBuilder strCode = new StringBuilder();

            strCode.Append("\r\n");
            strCode.Append("\t\t\t<xs:complexType name=\"SEARCH\">\r\n");
            strCode.Append("\t\t\t<xs:sequence>\r\n");
            strCode.Append(this.GetInput_SearchInfo());
            strCode.Append("\t\t\t</xs:sequence>\r\n");
            strCode.Append("\t\t\t</xs:complexType>\r\n");
            strCode.Append("\r\n");

            return strCode.ToString();
        }

        private string GetInput_SearchInfo()
        {
            DataTable dt = Persistence.GetCloumnList("CMM1080Search");
            return this.BuildColumnElements(dt);
        }

        /// <summary>
        /// The sections are global type definitions, so their order here fixes only the order of
        /// the text, in the sequence COMM, RESULT, RESULTLIST, SEARCH.
        /// </summary>
        protected override string BuildSchemaBody()
        {
            StringBuilder strCode = new StringBuilder();

            // Three blank lines before and after separate this body from whatever text surrounds
            // it.
            strCode.Append("\r\n");
            strCode.Append("\r\n");
            strCode.Append("\r\n");

            strCode.Append(GetHead());
            strCode.Append(GetResult());
            strCode.Append(GetResultList());
            strCode.Append(GetInput());

            strCode.Append("\r\n");
            strCode.Append("\r\n");
            strCode.Append("\r\n");

            return strCode.ToString();
        }
    }
}
