/*
 * Holds the same SQL Server to C# type-name pairs as TypeConvertMssql, listed in alphabetical
 * order, plus one extra entry for "key". Lookups are exact lower-case matches against a table that
 * the constructor builds and that is only read afterwards.
 */
using System;
using System.Collections.Generic;

namespace SelviRa.ConvertObject
{
    /// <summary>
    /// sqlserver转换C#类型，继承自ITypeConvert
    /// </summary>
    public class TypeConvertMssqlToCSharp : ITypeConvert
    {
        /// <summary>
        /// The default comparer is ordinal and case-sensitive, so callers must pass type names in
        /// the same lower case used below.
        /// </summary>
        private Dictionary<string, string> dicType;
        /// <summary>
        /// 构造函数
        /// </summary>
        public TypeConvertMssqlToCSharp()
        {
            // Add throws ArgumentException on a duplicate key, so a repeated type name here would
            // make construction fail.
            dicType = new Dictionary<string, string>();
            dicType.Add("bigint", "Int64");
            dicType.Add("binary", "byte[]");
            dicType.Add("bit", "bool");
            dicType.Add("char", "char");
            dicType.Add("date", "DateTime");
            dicType.Add("datetime", "DateTime");
            dicType.Add("datetime2", "DateTime");
            dicType.Add("datetimeoffset", "DateTimeOffset");
            dicType.Add("decimal", "decimal");
            dicType.Add("float", "double");
            dicType.Add("image", "byte[]");
            dicType.Add("int", "Int32");
            // This is the only key missing from the TypeConvertMssql table, and it resolves to
            // "object" just as sql_variant does.
            dicType.Add("key", "object");
            dicType.Add("money", "decimal");
            dicType.Add("nchar", "string");
            dicType.Add("ntext", "string");
            dicType.Add("numeric", "decimal");
            dicType.Add("nvarchar", "string");
            dicType.Add("real", "float");
            dicType.Add("smalldatetime", "DateTime");
            dicType.Add("smallint", "short");
            dicType.Add("smallmoney", "decimal");
            dicType.Add("sql_variant", "object");
            dicType.Add("text", "string");
            dicType.Add("time", "TimeSpan");
            dicType.Add("timestamp", "byte[]");
            dicType.Add("tinyint", "byte");
            dicType.Add("uniqueidentifier", "Guid");
            dicType.Add("varbinary", "byte[]");
            dicType.Add("varchar", "string");
            dicType.Add("xml", "string");
        }

        /// <summary>
        /// 返回C#类型
        /// </summary>
        public string Convert(string dataType)
        {
            // Returns the mapped string, so "bigint" yields "Int64". An unlisted name throws
            // KeyNotFoundException and null throws ArgumentNullException.
            return dicType[dataType];
        }
    }
}
