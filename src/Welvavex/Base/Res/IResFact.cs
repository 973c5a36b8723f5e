/*
 * Hands out one shared IRes: Inst builds a ResImpl on its first call and returns that same object
 * on every later call.
 */
namespace Welvavex.Base.Res
{
    using UnityEngine;
    using Welvavex.Base.Res.Imple;


    public class IResFact
    {
        private static IRes instance;

        public static IRes Inst()
        {
            if (instance == null)
            {
                instance = new ResImpl();
            }

            return instance;
        }
    }
}
