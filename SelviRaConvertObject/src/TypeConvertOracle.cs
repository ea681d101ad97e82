/*
 * Maps Oracle type names, written in upper case, to C# type name strings through a table built in
 * the constructor. Convert is a plain lookup.
 */
using System;
using System.Collections.Generic;

namespace SelviRa.ConvertObject
{
  public class TypeConvertOracle:ITypeConvert
    {
      private Dictionary<string, string> dicType;
      public TypeConvertOracle()
      {
          dicType = new Dictionary<string, string>();
          dicType.Add( "BINARY_DOUBLE","double" );
          dicType.Add( "BINARY_FLOAT","float" );
          dicType.Add( "BLOB","byte[]" );
          dicType.Add( "CHAR","char" );
          dicType.Add( "CLOB","string" );
          dicType.Add( "DATE","DateTime" );
          dicType.Add( "FLOAT","decimal" );
          // The interval keys are spelled "INTERVALY2M" and "INTERVALD2S" here, so callers must
          // pass exactly these strings.
          dicType.Add( "INTERVALY2M","object" );
          dicType.Add( "INTERVALD2S","object" );
          dicType.Add( "NUMBER","decimal" );
          dicType.Add( "NCLOB","string" );
          dicType.Add( "NVARCHAR2","string" );
          dicType.Add( "RAW","byte[]" );
          dicType.Add( "TIMESTAMP","DateTime" );
          dicType.Add( "VARCHAR2","string" );
      }

      public string Convert(string dataType)
      {
          // An unlisted or lower-case name such as "number" throws KeyNotFoundException.
          return dicType[dataType];
      }
    }
}
