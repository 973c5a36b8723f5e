/*
 * Callback wrapper for bundle loads: a listener is accepted only if its target method takes
 * exactly one string parameter, and the base class's own checks then still apply.
 */
using UnityEngine;
using System.Reflection;
using Welvavex.Base.Util;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Base.Res.Imple
{
    public class BundleLoadListener : LoadListener
    {
        public BundleLoadListener(object target, string methodName)
            : base(target, methodName)
        {

        }

        public BundleLoadListener(object target, MethodInfo method)
            : base(target, method)
        {

        }

        /// <summary>
        /// Rejects methods with zero, two or more parameters, or one parameter that is not a
        /// string, before deferring to the base check.
        /// </summary>
        override protected bool CheckParam(MethodInfo info)
        {
            ParameterInfo[] paramInfos = info.GetParameters();
            if (paramInfos == null || paramInfos.Length != 1)
            {
                LogParamError();
                return false;
            }
            if (paramInfos[0].ParameterType != typeof(string))
            {
                LogParamError();
                return false;
            }
            return base.CheckParam(info);
        }

        private void LogParamError()
        {
            Logger.LogError("method param error!\nwe need 1 param: string");
        }
    }
}
