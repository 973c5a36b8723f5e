/*
 * Singleton that shows one weather effect prefab at a time, loaded by name from the Effect folder.
 * DisplayWeather drops the current instance and its asset reference, then asks IResFact to load
 * the new prefab asynchronously. OnWeatherLoadFinish keeps and counts the reference, spawns the
 * object, and hooks its destruction so the reference is released when the object goes away.
 */
using System;
using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.GameLib;

namespace Welvavex.GameLib
{
    public class UIWeather : IUIWeather
    {
        private Vector3 weatherPos = Vector3.zero;
        private AssetRef weatherRef;
        private GameObject weatherGo;
        private string WeatherPrefabBasePath = "Effect/";

        // singleton
        private static UIWeather instance;

        private UIWeather()
        {
        }

        #region IUIWeather Members

        public void DisplayWeather(EUIWeatherType eType)
        {
            
        }

        #endregion

        #region IUIWeather Members

        public void DisplayWeather(string weatherPrefabStr)
        {
            // An empty name, or "null" in any letter case, means no weather and leaves the current
            // one shown.
            if(string.IsNullOrEmpty(weatherPrefabStr) || "NULL".Equals(weatherPrefabStr.ToUpper()))
            {
                Logger.LogMsg(" there is no weather! ");
                return;
            }
            if(null != weatherRef)
            {
                // While weatherGo is still current, Release destroys it at once and its destroy
                // hook releases weatherRef, so the following ReleaseRef finds null and does
                // nothing.
                Release();
                ReleaseRef();
            }
            IResFact.Inst().LoadAssetAsync(WeatherPrefabBasePath + weatherPrefabStr + ".prefab", this, "OnWeatherLoadFinish", true);
        }

        #endregion

        #region IUIWeather Members

        public void Release()
        {
            // Unity's == treats a destroyed object as null, so a weather object is not destroyed
            // twice; weatherGo itself is not cleared here.
            if (null == weatherGo)
            {
                return;
            }
            GameObject.DestroyImmediate(weatherGo);
        }

        #endregion
        
        public static UIWeather GetInstance()
        {
            if (instance == null)
            {
                instance = new UIWeather();
            }
            return instance;
        }

        private void Init()
        {
            InitWeatherWorldPos();
        }

        private void InitWeatherWorldPos()
        {
            weatherPos = Vector3.zero;
        }

        private void OnWeatherLoadFinish(string name, AssetRef asset)
        {
            // A failed load asserts and returns without spawning anything.
            if(null == asset)
            {
                Logger.Assert(false, " weather assetRef load Failed! ");
                return;
            }
            weatherRef = asset;
            weatherRef.AddRef();
            weatherGo = GameObject.Instantiate(weatherRef.Asset) as GameObject;
            weatherGo.transform.position = weatherPos;
            MonoOnDestroyCallBack moDesCb = weatherGo.GetComponent(typeof(MonoOnDestroyCallBack)) as MonoOnDestroyCallBack;
            if(null == moDesCb)
            {
                moDesCb = weatherGo.AddComponent(typeof(MonoOnDestroyCallBack)) as MonoOnDestroyCallBack;
            }
            GameObject spawnedGo = weatherGo;
            AssetRef spawnedRef = weatherRef;
            // The hook compares plain references. If the destroyed object is still weatherGo, it
            // releases the current weatherRef; an object that has since been replaced releases
            // only the reference captured when it was spawned, so each spawn gives back its own
            // count.
            moDesCb.onDestroyCb = () =>
            {
                if (ReferenceEquals(spawnedGo, weatherGo))
                {
                    OnWeatherDestroy();
                }
                else
                {
                    spawnedRef.Release();
                }
            };
        }

        private void OnWeatherDestroy()
        {
            ReleaseRef();
        }

        private void ReleaseRef()
        {
            if(null == weatherRef)
            {
                return;
            }
            weatherRef.Release();
            weatherRef = null;
        }
	}
}
