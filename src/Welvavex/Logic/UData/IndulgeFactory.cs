namespace Welvavex.Logic.UData
{
    /// <summary>
    /// 消一消工具类，防沉溺引用
    /// </summary>
    public class IndulgeFactory
    {
        public  IndulgeFactory() { }
        /// <summary>
        /// 获得消一消数据实例
        /// </summary>
        /// <returns></returns>
        public static Iindulge GetInstance()
        {
            // Always returns the single shared Indulge instance.
            return Indulge.GetInstance();
        }
    }
}
