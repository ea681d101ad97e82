using System;

namespace SelviRa.ConvertObject
{
    /// <summary>
    /// Data type conversion interface
    /// </summary>
    public interface ITypeConvert
    {
        /// <summary>
        /// Conversion type
        /// </summary>
        /// <param name="dataType">Database Type</param>
        /// <returns>Converted type</returns>
        string Convert(string dataType);
    }
}
