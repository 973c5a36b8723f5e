using System;
using System.Collections.Generic;
using System.Reflection;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Base.UI.Impl
{
    /// <summary>
    /// Makes the frame objects for GUIFrameMgrImpl. Every frame class takes its id in its one
    /// constructor (int id); the frame loads its own prefab later, in OnLoadAsset, through the
    /// resource layer. The constructors found are kept per class until Shutdown.
    /// </summary>
    internal class GUIFrameBuilder
    {
        private Dictionary<Type, ConstructorInfo> ctorDic = new Dictionary<Type, ConstructorInfo>();

        public void Start()
        {
            ctorDic.Clear();
        }

        public void Shutdown()
        {
            ctorDic.Clear();
        }

        /// <summary>
        /// Returns null when T has no (int id) constructor.
        /// </summary>
        public T NewGuiFrame<T>(int id) where T : GUIFrame
        {
            ConstructorInfo ctor;
            if (!ctorDic.TryGetValue(typeof(T), out ctor))
            {
                ctor = typeof(T).GetConstructor(new Type[] { typeof(int) });
                if (null == ctor || typeof(T).IsAbstract)
                {
                    Logger.LogError("frame " + typeof(T).Name + " has no (int id) constructor, id=" + id);
                    return default(T);
                }
                ctorDic.Add(typeof(T), ctor);
            }

            return (T)ctor.Invoke(new object[] { id });
        }
    }
}
