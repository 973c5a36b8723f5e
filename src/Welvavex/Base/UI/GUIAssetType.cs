/*
 * Works out the scale for a UI frame root from the screen size, a standard design resolution and
 * an optional per-screen factor read from the screen_scale_info table. resoType falls back to
 * medium on its first read. GetStandardResolution yields 960x640 whatever type is set. Equal-ratio
 * scaling uses one factor for both axes, while non-uniform scaling stretches each axis separately.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Db;
using Welvavex.Base.Util;

namespace Welvavex.Base.UI
{
    public class GUIAssetType
    {
        public static Vector2 GAT_SMALL_STANDARD = new Vector2(960f, 640f);
        public static Vector2 GAT_MEDIUM_STANDARD = new Vector2(960f, 640f);
        public static Vector2 GAT_LARGE_STANDARD = new Vector2(960f, 640f);

        /// <summary>
        /// Static, so it is shared by all instances and overwritten on every scale calculation.
        /// </summary>
        private static Vector2 resoScale = Vector2.zero;

        public enum EResoType
        {
            EGAT_SMALL,
            EGAT_MEDIUM,
            EGAT_LARGE,
            EGAT_AUTO_SCALE,    //  自适应 
            EGAT_MAX
        };

        public enum EAutoScaleType
        {
            eEqualRatioScale,       //  等比缩放
            eNonUniformRatioScale   //  非等比缩放
        }

        public EAutoScaleType autoScaleType
        {
            get { return mAutoScaleType; }
            set { mAutoScaleType = value; }
        }

        public EResoType resoType
        {
            get { return GetProperlyResoType(); }
            set { mResoType = value; }
        }

        public Vector2 resolutionScale
        {
            get { return GetAdjustScale(); }
        }

        //  默认中等
        private EResoType mResoType = EResoType.EGAT_MAX;
        /// <summary>
        /// Has no initializer, so it starts as eEqualRatioScale, the enum's first member.
        /// </summary>
        private EAutoScaleType mAutoScaleType;

        /// <summary>
        /// EGAT_MAX marks the type as unset; the first read turns it into EGAT_MEDIUM and stores
        /// that.
        /// </summary>
        public EResoType GetProperlyResoType()
        {
            if ( mResoType != EResoType.EGAT_MAX )
                return mResoType;

            mResoType = EResoType.EGAT_MEDIUM;

            return mResoType;
        }

        public void AdjustFrameReso(GameObject frameGo)
        {
            // The frame is scaled on z by the y factor, so depth follows the height scale.
            frameGo.transform.localScale = new Vector3(resolutionScale.x, resolutionScale.y, resolutionScale.y);
        }

        private Vector2 GetAdjustScale()
        {
            float screenFactor = 1;
            // The factor is looked up only once the database manager is initialised. It comes from
            // the first row whose width and height equal the current screen; otherwise it stays 1.
            if( DataBaseMgr.GetInstance().IsMgrInited() )
            {
                List<Welvavex.Base.Db.screen_scale_info.screen_scale_info_data> screenData = 
                    Welvavex.Base.Db.screen_scale_info.GetDataByQuery( new string[] { "width", "height" }, new string[] { "=", "=" }, new string[] { Screen.width.ToString(), Screen.height.ToString() } );
                if( screenData != null && screenData.Count > 0 )
                {
                    screenFactor = screenData[ 0 ].factor;
                    Logger.LogMsg( "Screen factor = " + screenFactor );
                }
            }

            float scaleX = 1, scaleY = 1;
            Vector2 reso = GetStandardResolution();
            switch (mAutoScaleType)
            {
                case EAutoScaleType.eEqualRatioScale:   //  等比例缩放
                     // Fits the whole design inside the screen. A 1136x640 screen (ratio 1.775,
                     // which is at least 1.5) scales by height: 640/640 = 1. A 1024x768 screen
                     // (ratio 1.333) scales by width: 1024/960 is about 1.067.
                     float scrRatio = Screen.width * 1f / Screen.height;
                     float resoRatio = reso.x / reso.y;
                     if( scrRatio >= resoRatio )
                     {
                         scaleX = scaleY = Screen.height / reso.y * screenFactor;
                     }
                     else
                     {
                         scaleX = scaleY = Screen.width / reso.x * screenFactor;
                     }
                    break;

                case EAutoScaleType.eNonUniformRatioScale:             //  非等比例缩放
                    // Example: a 1136x640 screen gives x = 1136/960, about 1.183, and y = 1, each
                    // then multiplied by the factor.
                    scaleX = Screen.width / reso.x * screenFactor;
                    scaleY = Screen.height / reso.y * screenFactor;
                    break;
            }

            resoScale = new Vector2(scaleX, scaleY);

            return resoScale;
        }

        private Vector2 GetStandardResolution()
        {
            // Reading resoType here can set the stored type to medium as a side effect.
            switch (resoType)
            {
                case EResoType.EGAT_LARGE:
                    Vector2 reso = GAT_LARGE_STANDARD;
                    break;

                case EResoType.EGAT_SMALL:
                    reso = GAT_SMALL_STANDARD;
                    break;

                case EResoType.EGAT_MEDIUM:
                    reso = GAT_MEDIUM_STANDARD;
                    break;

                case EResoType.EGAT_AUTO_SCALE:
                    reso = GAT_MEDIUM_STANDARD;
                    break;
            }

            return GAT_MEDIUM_STANDARD;
        }

    }
}
