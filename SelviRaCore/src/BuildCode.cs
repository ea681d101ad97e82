/*
 * Declares a generator interface whose single method returns generated code as a string, plus two
 * enumerations: SQL statement kinds and six fixed identifiers.
 */
using SelviRa.Entity;
using SelviRa.Utility;
using SelviRa.DBUtility;
using SelviRa.ConvertObject;

namespace SelviRa.Core
{
    /// <summary>
    /// 生成器接口，用于架构扩展
    /// </summary>
    public interface IBuilder
    {
        /// <summary>
        /// 生成代码
        /// </summary>
        string BuildCode();
    }
    public enum GenerateSqlTypeEnum
    {
        Insert,
        Update,
        Delete
    }

    public enum DRASAVELEnum
    {
        DRASAVEL001,
        DRASAVEL003,
        DRASAVEL005,
        DRASAVEL101,
        DRASAVEL103,
        DRASAVEL105
    }
}
