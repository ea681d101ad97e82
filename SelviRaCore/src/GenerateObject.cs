using SelviRa.DBUtility;

namespace SelviRa.Core
{
    /// <summary>
    /// 生成对象抽象类
    /// </summary>
    public abstract class GenerateObject
    {
        /// <summary>
        /// 当前数据库类型的数据库访问对象
        /// </summary>
        protected DBPersistent Persistence
        {
            get { return DBFactory.Instance.GetPersistent(); }
        }

        /// <summary>
        /// 生成
        /// </summary>
        public abstract void Generate();
    }
}
