/*
 * Maps SQL Server column type names, written in lower case, to C# type names held as strings,
 * using one lookup table filled once per instance. The constructor fills the table. Convert only
 * reads it, so one instance can serve any number of lookups.
 */
using System;
using System.Collections.Generic;

namespace SelviRa.ConvertObject
{
    /// <summary>
    /// sqlserver转换数据库类型，继承自ITypeConvert
    /// </summary>
    public class TypeConvertMssql : ITypeConvert
    {
        /// <summary>
        /// Keys use the default ordinal comparer, so lookups are case-sensitive: "INT" or "Int"
        /// will not match "int".
        /// </summary>
        private Dictionary<string, string> dicType;
        /// <summary>
        /// 构造函数
        /// </summary>
        public TypeConvertMssql()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each type name may be
            // listed only once below.
            dicType = new Dictionary<string, string>();
            dicType.Add("datetimeoffset", "DateTimeOffset");
            dicType.Add("timestamp", "byte[]");
            dicType.Add("tinyint", "byte");
            dicType.Add("xml", "string");
            dicType.Add("int", "Int32");

            dicType.Add("binary", "byte[]");
            dicType.Add("varbinary", "byte[]");
            dicType.Add("float", "double");
            dicType.Add("image", "byte[]");
            dicType.Add("money", "decimal");
            dicType.Add("smallmoney", "decimal");
            dicType.Add("numeric", "decimal");
            dicType.Add("real", "float");
            dicType.Add("bit", "bool");

            dicType.Add("sql_variant", "object");
            dicType.Add("bigint", "Int64");

            dicType.Add("char", "char");
            dicType.Add("nchar", "string");
            dicType.Add("nvarchar", "string");
            dicType.Add("varchar", "string");

            dicType.Add("uniqueidentifier", "Guid");
            dicType.Add("smallint", "short");

            dicType.Add("ntext", "string");
            dicType.Add("text", "string");

            dicType.Add("decimal", "decimal");
            dicType.Add("date", "DateTime");
            dicType.Add("datetime2", "DateTime");
            dicType.Add("datetime", "DateTime");
            dicType.Add("smalldatetime", "DateTime");
            dicType.Add("time", "TimeSpan");
        }
        /// <summary>
        /// 返回C#类型
        /// </summary>
        public string Convert(string dataType)
        {
            // The indexer throws KeyNotFoundException for any name not listed and
            // ArgumentNullException for null. For example, "nvarchar" returns "string".
            return dicType[dataType];
        }
    }
}
