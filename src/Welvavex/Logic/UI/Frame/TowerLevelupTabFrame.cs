/*
 * Fills the tower level-up tab with the stats of building 1 and a 3D display model. The UI prefab
 * and the model load asynchronously, in no fixed order. If the model arrives before the root
 * exists, its reference is kept and the model is placed later by ShowAttriButes. Labels refresh on
 * activation and on each EventRefreshUICB raised while active. OnRelease destroys the model and
 * releases both asset references.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.MLan;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	public class TowerLevelupTabFrame : GUIFrameDefaultImpl , TabContentFrameBase
    { 
		public TowerLevelupTabFrame (int id) : base(id)
	    {

		}

        /// <summary>
        /// Holds the UI prefab reference taken in OnLoadLevelupFinished and is released in
        /// OnRelease.
        /// </summary>
        protected AssetRef assetRef;

        /// <summary>
        /// The last3 DRO leobject.
        /// </summary>
        protected GameObject last3DroleObject;

        /// <summary>
        /// Stored even when the root is not ready yet, so ShowAttriButes can place the model later.
        /// </summary>
        protected AssetRef last3DroleAssetRef;

        /// <summary>
        /// Set through SetWidget; ReFresh calls it only when it is present.
        /// </summary>
        protected TabWidgets tabWidget;

        public override void OnRelease()
        {
            base.OnRelease();
            // The model instance is destroyed at once, before its asset reference is released.
            if(null != last3DroleObject)
            {
                GameObject.DestroyImmediate(last3DroleObject);
                last3DroleObject = null;
            }
            if(null != last3DroleAssetRef)
            {
                last3DroleAssetRef.Release();
                last3DroleAssetRef = null;
            }
            if(null != assetRef)
            {
                assetRef.Release();
                assetRef = null;
            }
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.EventRefreshUICB += this.ReFreshAttributes;
            ReFresh();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.EventRefreshUICB -= this.ReFreshAttributes;
        }

        /// <summary>
        /// 供外部调用的刷新
        /// </summary>
        public void ReFresh()
        { 
            // A tab with no widget still refreshes its own attributes.
            if(tabWidget != null)
            {
                tabWidget.ReFreshSomething();
            }
            ReFreshAttributes();
        }

        public void SetTabBaseFrame(GUIFrame frame)
        {
           
        }

        public void SetWidget(TabWidgets aWidget)
        {
            tabWidget = aWidget;
        }
        #region Load
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
		    IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/TowerLevelup.prefab", this, "OnLoadLevelupFinished", true);

            // Clearing the reference stops ShowAttriButes from rebuilding a model from an earlier
            // load before the new one arrives.
            this.last3DroleAssetRef = null;
            
            string path = "Buildings/Prefab/TS_ForShow.prefab";
            Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync(path, this, "OnLoad3DRoleFinished", true);
        }

		/**
         * 等级提升页签加载完毕后调用OnLevelupFinished
         **/
		protected virtual void OnLoadLevelupFinished (string name, AssetRef asset)
		{		
			GameObject go = GameObject.Instantiate (asset.Asset,Vector3.zero,Quaternion.identity)as GameObject;
            // This reference is matched by the Release in OnRelease.
            asset.AddRef();
            assetRef = asset;

			SetRoot(go);

		}

        /// <summary>
        /// 获取水晶的数据
        /// </summary>
        /// <returns></returns>
        private BuildingData GetBuildingData()
        {
            // Reads key 1 of buildingDatasDic; the indexer throws KeyNotFoundException if that key
            // is absent.
            return LocalUserData.GetInstance().buildingDatasDic[1];
        }


        /// <summary>
        /// Res the fresh attributes.
        /// </summary>
        private void ReFreshAttributes()
        {
            int BuildingAtkAdd = GetBuildingData().buildingListData.attack;
            int buildingHealth = GetBuildingData().buildingListData.health;

            string skill_icon = "UI/Textures/SkillIcon/Skill_10011.png";

            int buildingLevel = GetBuildingData().buildingListData.level;
            // Reserve = (health + level * health_up) * hp_recover / 100. Example: health 1000,
            // level 2, health_up 100 and hp_recover 5 give 1200 * 0.05 = 60.
            float Reserve = ((float)GetBuildingData().buildingInfoData.health + (buildingLevel * GetBuildingData().buildingInfoData.health_up)) * (GetBuildingData().buildingInfoData.hp_recover / 100f);
            // The reserve is truncated to an int before it is placed in text 100148.
            string skillcontent = MLangMgr.Inst().GetTextById(100148, new string[] { ((int)Reserve).ToString() });
            string crystal_content = MLangMgr.Inst().GetText(100149);
            ShowAttriButes(buildingLevel, BuildingAtkAdd, buildingHealth, skill_icon, skillcontent, crystal_content);
        }

        /// <summary>
        /// Shows the attri butes.
        /// </summary>
        private void ShowAttriButes(int Level, int attack, int health, string skillicon, string skill_content,string tower_content)
        {
            GetProperPath("propertyInfo/tower_lv").GetComponent<UILabel>().text = Level.ToString();
            GetProperPath("propertyInfo/Health/health_txt2").GetComponent<UILabel>().text = health.ToString();
            GetProperPath("propertyInfo/Power/Power_text2").GetComponent<UILabel>().text = attack.ToString();
            GetProperPath("army1_info/Army_Icon").GetComponent<UITextureWrap>().textureFileName = skillicon;
            GetProperPath("army1_info/towerlvup_skillinfo").GetComponent<UILabel>().text = skill_content;

            GetProperPath("propertyInfo/crystal_explain").GetComponent<UILabel>().text = tower_content;
            // Runs after the labels are set, which places a model that loaded before the root
            // existed.
            if(null != last3DroleAssetRef)
            {
                this.OnLoad3DRoleFinished(string.Empty, last3DroleAssetRef);
            }
        }

        /// <summary>
        /// Gets the proper path.
        /// </summary>
        /// <returns>The proper path.</returns>
        /// <param name="path">Path.</param>
        private GameObject GetProperPath(string path)
        {
            // Uses the root field directly; a missing path throws NullReferenceException when
            // .gameObject is read.
            return root.transform.FindChild(path).gameObject;
        }

        #endregion

        #region 3D加载
        #region 3D

        public virtual void OnLoad3DRoleFinished(string name, AssetRef asset)
        {
            this.last3DroleAssetRef = asset;
            // Without a root there is no container yet, so only the reference is kept.
            if(null == GetRoot())
            {
                return;
            }
            // Adds a reference when the first model is placed; rebuilds from ShowAttriButes reuse
            // it, and OnRelease releases it once.
            if (this.last3DroleObject == null)
            {
                this.last3DroleAssetRef.AddRef();
            }
            // A rebuild destroys the previous instance before creating the new one.
            if (this.last3DroleObject != null)
            {
                GameObject.Destroy(last3DroleObject);
            }

            // The model is placed under the heroShow/mode container of the root.
            GameObject go_heroShow = GetRoot().transform.FindChild("heroShow/mode").gameObject;//获取容器
            GameObject go = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            this.last3DroleObject = go;

            // After reparenting, the local transform is reset so the model sits at the container's
            // origin at unit scale.
            go.transform.parent = go_heroShow.transform;
            go.transform.localScale = Vector3.one;

            go.transform.localPosition = Vector3.zero;

            go.transform.localRotation = Quaternion.identity;

            go.transform.localScale = Vector3.one;

            go.layer = 9;

            // GetComponentsInChildren includes the model itself, so layer 9 reaches every object
            // in the hierarchy; setting a layer does not pass to children on its own.
            Transform[] trans = go.GetComponentsInChildren<Transform>();
            foreach (Transform tran in trans)
            {
                tran.gameObject.layer = 9;
            }
        }
        #endregion
        #endregion
    }
}
