/*
 * Maps upper-case Oracle type names to C# type name strings. It covers every name in
 * TypeConvertOracle except the two interval keys, which are spelled out in full here, and adds
 * BFILE, LONG and NCHAR.
 */
using System;
using System.Collections.Generic;

namespace SelviRa.ConvertObject
{
   public class TypeConvertOracleToCSharp:ITypeConvert
    {
       private Dictionary<string, string> dicType;
       public TypeConvertOracleToCSharp()
      {
          dicType = new Dictionary<string, string>();

          dicType.Add("BFILE", "byte[]");
          dicType.Add("BINARY_DOUBLE", "double");
          dicType.Add("BINARY_FLOAT", "float");
          dicType.Add("BLOB", "byte[]");
          dicType.Add("CHAR", "char");
          dicType.Add("CLOB", "string");
          dicType.Add("DATE", "DateTime");
          dicType.Add("FLOAT", "decimal");
          // Both interval kinds map to "object" rather than to a concrete C# type.
          dicType.Add("INTERVAL_DAY_TO_SECOND", "object");
          dicType.Add("INTERVAL_YEAR_TO_MONTH", "object");
          dicType.Add("LONG", "string");
          dicType.Add("NCHAR", "string");
          dicType.Add("NCLOB", "string");
          dicType.Add("NVARCHAR2", "string");
          dicType.Add("NUMBER", "decimal");
          dicType.Add("RAW", "byte[]");
          dicType.Add("TIMESTAMP", "DateTime");
          dicType.Add("VARCHAR2", "string");

      }

      public string Convert(string dataType)
      {
          // The match is exact and case-sensitive: "NUMBER" gives "decimal", while an unlisted
          // name throws KeyNotFoundException.
          return dicType[dataType];
      }
    }
}
