/*
 * Central creation point: one shared instance, built in the static constructor, hands out a
 * procedure generator and type converters that match a database type. It also hands out empty XML
 * namespace manager and schema objects, which the schema-building code then fills in. Each choice
 * is made by comparing enum names as strings, and a database type other than Mssql or Oracle
 * yields null rather than throwing.
 */
using System.Xml;
using System.Xml.Schema;

using SelviRa.ConvertObject;
using SelviRa.DBUtility;

namespace SelviRa.Core
{
    /// <summary>
    /// 生成工厂类
    /// </summary>
    public class GenerateFactory
    {
        /// <summary>
        /// 生成工厂类实例
        /// </summary>
        public static GenerateFactory Instance;

        /// <summary>
        /// Runs once before the class is first used, so Instance is set before any caller can read
        /// it; the private constructor stops other code from making more instances.
        /// </summary>
        static GenerateFactory()
        {
            Instance = new GenerateFactory();
        }

        private GenerateFactory() { }

        /// <summary>
        /// Procedure生成器
        /// </summary>
        /// <param name="dt">数据库类型</param>
        /// <param name="database">数据库名</param>
        public GenerateProcedure MakeProcedure(DbType dt, string database)
        {
            GenerateProcedure g = null;
            // The enum value is compared by name; for example DbType.Oracle gives "Oracle", which
            // selects the Oracle generator. Any other value leaves g null, so callers must check
            // the result.
            string dbType = dt.ToString();
            if (dbType == DbType.Mssql.ToString())
                g = new GenerateProcedureMssql(database);
            else if (dbType == DbType.Oracle.ToString())
                g = new GenerateProcedureOracle(database);
            return g;
        }

        /// <summary>
        /// 类型转换器
        /// </summary>
        public ITypeConvert MakeTypeConvert()
        {
            ITypeConvert typeConvert = null;
            // Reads the global current database type instead of taking a parameter, so that value
            // must be set before this call; an unmatched or unset value returns null.
            string dbType = DBEntity.CurrentDbType;
            if (dbType == DbType.Mssql.ToString())
                typeConvert = new TypeConvertMssql();
            else if (dbType == DbType.Oracle.ToString())
                typeConvert = new TypeConvertOracle();

            return typeConvert;
        }

        /// <summary>
        /// 创建C#类型转换器
        /// </summary>
        public ITypeConvert MakeTypeConvertToCSharp()
        {
            ITypeConvert typeConvert = null;
            // Same selection rule as MakeTypeConvert, but the converters map to C# types instead.
            string dbType = DBEntity.CurrentDbType;
            if (dbType == DbType.Mssql.ToString())
                typeConvert = new TypeConvertMssqlToCSharp();
            else if (dbType == DbType.Oracle.ToString())
                typeConvert = new TypeConvertOracleToCSharp();

            return typeConvert;
        }

        /// <summary>
        /// 创建XmlNamespaceManager
        /// </summary>
        public XmlNamespaceManager CreateXmlNamespaceManager()
        {
            // A fresh NameTable per manager keeps prefixes added by one caller out of another
            // caller's manager.
            XmlNamespaceManager manager = new XmlNamespaceManager(new NameTable());
            return manager;
        }

        /// <summary>
        /// 创建XmlSchema
        /// </summary>
        public XmlSchema CreateXmlSchema()
        {
            XmlSchema schema = new XmlSchema();
            return schema;
        }

        /// <summary>
        /// 创建XmlSchemaElement
        /// </summary>
        public XmlSchemaElement CreateXmlSchemaElement()
        {
            XmlSchemaElement element = new XmlSchemaElement();
            return element;
        }

        /// <summary>
        /// 创建XmlSchemaComplexType
        /// </summary>
        public XmlSchemaComplexType CreateXmlSchemaComplexType()
        {
            XmlSchemaComplexType complexType = new XmlSchemaComplexType();
            return complexType;
        }

        /// <summary>
        /// 创建XmlSchemaSequence
        /// </summary>
        public XmlSchemaSequence CreateXmlSchemaSequence()
        {
            XmlSchemaSequence sequence = new XmlSchemaSequence();
            return sequence;
        }
    }
}
