/*
 * Loads a registered list of asset paths in one pass and then calls a completion callback. Paths
 * are collected with RegiRes, and Start loads each one synchronously and keeps its AssetRef.
 * ShutDown forgets both lists without releasing any reference.
 */
using System;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Base.Res;

namespace Welvavex.Logic
{
    //预加载资源进行中，可用进度条展示，全部加载完成，返回一个回调函数
    public class ResCacheLoader
    {
        List<string> resPaths = new List<string>();
        List<AssetRef> resRef = new List<AssetRef>();

        Void_Void _finCB = null;

        //预加载开始,初始化表，添加预加载路径
        public void Start(Void_Void finCB)
        {
            foreach (string path in resPaths)
            {
                AssetRef aAssetRef = IResFact.Inst().LoadAssetImmediately(path, true);
                aAssetRef.AddRef();
                resRef.Add(aAssetRef);
            }

            // Over the three passes (add, release, add again), each loaded asset ends up with one
            // AddRef more than the load itself gave it.
            foreach (AssetRef ar in resRef)
            {
                ar.Release();
            }

            foreach (AssetRef ar in resRef)
            {
                ar.AddRef();
            }
            // Every load above is immediate, so the callback runs before Start returns.
            _finCB = finCB;
            if (null != finCB)
                finCB();

        }

        /// <summary>
        /// 这里没有卸载的过程，战斗界面结束只是Hide掉了，所以资源一直保存
        /// </summary>
        public void ShutDown()
        {
            resPaths.Clear();
            resRef.Clear();


        }


        //注册预加资源
        public void RegiRes(string path)
        {
            // Duplicate paths are dropped, so each asset is loaded only once per Start.
            if (this.resPaths.Contains(path))
            {
                return;
            }
            this.resPaths.Add(path);
        }
    }
}
