/*
 * Joins the ToString of every element of a sequence with no separator, e.g. {1, 2, 3} gives "123";
 * a null sequence gives an empty string.
 */
using System.Collections;

namespace Welvavex.Game.Util
{

    /// <summary>
    /// 说明：数组或者List的工具类
    /// </summary>
    public class  ArrayTools
    {
        public static string ArrayToString(IEnumerable ie)
        {
            if (null == ie)
            {
                return string.Empty;
            }
            string str = string.Empty;
            IEnumerator ieTor = ie.GetEnumerator();
            while (ieTor.MoveNext())
            {
                // A null element throws here, because ToString is called on it.
                str += ieTor.Current.ToString();
            }
            return str;
        }
    }

}
