/*
 * Checks that the factory's type converters follow the static DBEntity.CurrentDbType setting. SQL
 * Server and Oracle column type names map to C# type names. A name missing from the chosen mapping
 * throws KeyNotFoundException, and the Class setting gets null converters. Each test writes that
 * shared field before asking the factory, and test parallelization is disabled for the assembly.
 */
using System.Collections.Generic;
using SelviRa.Core;
using SelviRa.DBUtility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelviRaTests
{
    public class TypeConvertTests
    {
        [Fact]
        public void Mssql_converters_give_csharp_types()
        {
            // The database type is set before any factory call, because the third test shows the
            // factory's result changes when this value changes.
            DBEntity.CurrentDbType = DbType.Mssql.ToString();
            // MakeTypeConvert gives the runtime name Int32 for "int", while
            // MakeTypeConvertToCSharp gives names like decimal, TimeSpan and DateTimeOffset.
            Assert.Equal("Int32", GenerateFactory.Instance.MakeTypeConvert().Convert("int"));
            Assert.Equal("decimal", GenerateFactory.Instance.MakeTypeConvertToCSharp().Convert("money"));
            Assert.Equal("TimeSpan", GenerateFactory.Instance.MakeTypeConvertToCSharp().Convert("time"));
            Assert.Equal("DateTimeOffset", GenerateFactory.Instance.MakeTypeConvertToCSharp().Convert("datetimeoffset"));
        }

        [Fact]
        public void Oracle_converters_give_csharp_types()
        {
            DBEntity.CurrentDbType = DbType.Oracle.ToString();
            Assert.Equal("string", GenerateFactory.Instance.MakeTypeConvert().Convert("VARCHAR2"));
            Assert.Equal("string", GenerateFactory.Instance.MakeTypeConvertToCSharp().Convert("LONG"));
        }

        [Fact]
        public void Unknown_type_name_throws_and_other_database_types_get_no_converter()
        {
            DBEntity.CurrentDbType = DbType.Mssql.ToString();
            // VARCHAR2 converts under Oracle but not under SQL Server, so an unmatched name throws
            // instead of falling back to a default.
            Assert.Throws<KeyNotFoundException>(() => GenerateFactory.Instance.MakeTypeConvert().Convert("VARCHAR2"));

            // Under Class, both factory methods return null instead of throwing, so callers must
            // check for null.
            DBEntity.CurrentDbType = DbType.Class.ToString();
            Assert.Null(GenerateFactory.Instance.MakeTypeConvert());
            Assert.Null(GenerateFactory.Instance.MakeTypeConvertToCSharp());
        }
    }
}
