namespace SelviRa.Utility
{
    /// <summary>
    /// 字符串切割类
    /// </summary>
    public class CuttingString
    {
        public static CuttingString Instance = new CuttingString();

        private CuttingString() { }

        /// <summary>
        /// 按分隔符切割字符串
        /// </summary>
        /// <param name="text">字符串</param>
        /// <param name="separator">分隔符</param>
        /// <returns>分隔符之间的各段</returns>
        public string[] CuttingStr(string text, char separator)
        {
            return text.Split(separator);
        }
    }
}
