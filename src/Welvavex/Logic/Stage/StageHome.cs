/*
 * Drives the home stage of the game. It is a lazily created singleton: on Start it plays the home
 * music, builds the home UI, registers event and click handlers, and then either reopens the last
 * map view or opens any arena or PvP frame flagged before entry. Destroy undoes those
 * registrations, and Shutdown resets every field so the same instance can be reused. The scene has
 * a home half and a paged map half; UpdateScene toggles which is active whenever the map factory's
 * current map type changes, and keeps the map pan component's crossable pages in step through
 * RefreshMap. Screen clicks are raycast in ClickHomeBuildings, which routes them by object name to
 * frames, map transitions or unlock tips, with map id 0 meaning the home.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.Scene;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.Event;
using Welvavex.Base.Db;
using Welvavex.Logic.UData;
using Welvavex.Base.Res;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Base.UI;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.Util;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Logic.Stage
{
    public class StageHome : StageBase
    {
        /// <summary>
        /// Folder prefix for role model prefabs; ShowHeros appends the role's avatar_name and
        /// ".prefab", so an avatar named X loads "Role/prefab/X.prefab".
        /// </summary>
        protected const string prefab_3dRolepath = "Role/prefab/";

        /// <summary>
        /// Single shared instance created by GetInstance; it outlives each visit to the stage,
        /// which is why Shutdown clears every field.
        /// </summary>
        private static StageHome instance = null;

        /// <summary>
        /// Map id to reopen when Start runs next; ShowHome2Map stores the map it opened here and
        /// ShowMap2Home sets it back to 0, so values above 0 make Start go straight back into that
        /// map.
        /// </summary>
        public int showMapIDWhenEnter
        {
            get { return this.mShowMapId; }
            set { this.mShowMapId = value; }
        }

        private int mShowMapId = 0;

        /// <summary>
        /// One-shot requests read by Start when showMapIDWhenEnter is 0: each opens its frame once
        /// and is then set back to false.
        /// </summary>
        public bool bHomeShowArena = false;
        public bool bHomeShowDott = false;
        public bool bHomeShowRob = false;
        public bool bHomeShowTreaRob = false;
        
        /// <summary>
        /// Scene objects and components cached by UpdateScene. GameObject.Find only returns active
        /// objects, and FreshHomeSceneCamera deactivates one half of the scene, so these cached
        /// references are what let the hidden half be switched back on later.
        /// </summary>
        public GameObject homeRoot = null;
        public GameObject mainCamera_Home = null;
        public GameObject home_LD = null;
        public GameObject home_LD_Programming = null;

        public Camera homeCam = null;
        public Camera mapCam = null;
        public PanWithMultiLayerSky mapPanComp = null;
        public PanWithAnimation homePanComp = null;

        private GameObject rootGo = null;
        //从战术获取的好友信息
        private SocialData socialData = null;

        //上次场景类型：用于判断是否需要改变场景
        private EMapType lastMapType = EMapType.eNone;

        /// <summary>
        /// Passes the stage id to the base and names the camera object this stage uses.
        /// </summary>
        public StageHome( int id )
            : base( id )
        {
            this.selfCameraName = "MainCamera_Home";
        }

        /// <summary>
        /// Creates the instance on first use with the eStageHome stage id; later calls return the
        /// same object.
        /// </summary>
        public static StageHome GetInstance()
        {
            if ( instance == null )
            {
                instance = new StageHome( (int)EStageType.eStageHome );
            }
            return instance;
        }

        /// <summary>
        /// Returns every field to its initial value, including the hero list and z offset, so the
        /// next Start of this reused instance begins from a clean state before the base shuts down.
        /// </summary>
        public override void Shutdown()
        {
            this.bHomeShowArena = bHomeShowDott = bHomeShowRob = bHomeShowTreaRob = false;
            this.homeRoot = null;
            this.mainCamera_Home = null;
            this.home_LD = null;
            this.home_LD_Programming = null;
            this.homeCam = null;
            this.mapCam = null;
            this.mapPanComp = null;
            this.homePanComp = null;
            this.mShowMapId = 0;
            this.rootGo = null;
            this.socialData = null;
            this.lastMapType = EMapType.eNone;
            this.notRaycast = false;
            this.roleInfoData = null;
            this.hero_list.Clear();
            this.hero_z = -50;
            this.home2Mapid = 0;
            this.map2homeid = 0;
            this.mapId = 1;
            this.mapUtilInstance = null;
            base.Shutdown();
        }

        /// <summary>
        /// Finds HomeRoot before base.Start so GetCurMapInitPt and GetMapRootGo have a root, then
        /// registers the shop-gold click and the "battle" listener that Destroy later removes.
        /// </summary>
        public override void Start( StageParam param )
        {
            this.rootGo = GameObject.Find( "HomeRoot" );
            AudioMgr.GetInstance().Play( "bgm_home", 0.6f, true );
            base.Start( param );
            GUIFrameFact.Build_HomeUI();
            this.ShareEntryPro();
            EffectPlayCenter.GetInstance().RegisterForBattle();
            GUIEventMgr.funcs[( int )EClickEvent.eClickShopGold] += this.OnHome2Shop;
            EventSystem.Instance().RegistEventListener("battle", this.Play);
            // Clears models left from a previous visit before the social data is fetched and
            // initialised for this visit.
            hero_list.Clear();
            this.socialData = SocialData.Get();
            this.socialData.init();

            // The map-change callback is installed before any map is set, so the SetCurMap calls
            // below reach OnMapChanged and UpdateScene.
            IGameMapFactory.GetInstance().SetMapChangeCB( this.OnMapChanged );
            FreshCurMapIdx_Diff();            
            // Re-entry case: move the pan to the stored map and run the full map transition with
            // the factory's current difficulty.
            if ( this.showMapIDWhenEnter > 0 )
            {
                this.OnMapChanged( -1, this.showMapIDWhenEnter, true );
                this.ShowHome2Map( showMapIDWhenEnter, IGameMapFactory.GetInstance().GetCurMapDifficulty() );
            }
            else
            {
                // Map 0 selects the home view; the flagged frames below then open over it.
                IGameMapFactory.GetInstance().SetCurMap( 0 );

                if ( this.bHomeShowArena )
                {
                    GUIFrameMgrFactory.GetInstance().ForwardFrame( ( int )EFrameIndex.eArenaHome, false );
                    this.bHomeShowArena = false;
                }
                if ( this.bHomeShowRob )
                {
                    GUIFrameMgrFactory.GetInstance().ForwardFrame( ( int )EFrameIndex.ePvpGetSoulView, true );
                    this.bHomeShowRob = false;
                }
                if ( this.bHomeShowTreaRob )
                {
                    GUIFrameMgrFactory.GetInstance().ForwardFrame( ( int )EFrameIndex.ePvpTreasureView, true );
                    this.bHomeShowTreaRob = false;
                }
                if ( this.bHomeShowDott )
                {
                    // The Dott request forwards two frames in order, the maps view and then the
                    // Dott view.
                    GUIFrameMgrFactory.GetInstance().ForwardFrame( ( int )EFrameIndex.ePvpDottMapsView, true );
                    GUIFrameMgrFactory.GetInstance().ForwardFrame( ( int )EFrameIndex.ePvpDottView, true );
                    this.bHomeShowDott = false;
                }
            }
            // Loads the role and card tables for this visit; Destroy unloads both.
            role_info.LoadAllData();
            card_info.LoadAllData();

        }

        /// <summary>
        /// Mirrors Start: tears down the home UI and hero models, stops audio, removes the
        /// shop-gold and "battle" handlers, unloads the tables and drops the cached scene
        /// references so UpdateScene looks them up again.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            GUIFrameFact.Destroy_HomeUI();
            this.DestroyHero();
            EffectPlayCenter.GetInstance().UnregisterForBattle();
            AudioMgr.GetInstance().Stop();
            GUIFrameFact.Destroy_HomeUI();
            GUIEventMgr.funcs[( int )EClickEvent.eClickShopGold] -= this.OnHome2Shop;
            EventSystem.Instance().UnregistEventListener("battle", this.Play);
            role_info.UnLoadAllData();
            card_info.UnLoadAllData();
            this.homeRoot = null;
            this.homeCam = null;
            this.mapCam = null;
        }
        
        /// <summary>
        /// Runs UpdateScene first so the camera returned matches the map type that is current at
        /// the time of the call.
        /// </summary>
        public override Camera GetMainCamera()
        {
            this.UpdateScene();
            return base.GetMainCamera();
        }
        
        /// <summary>
        /// Returns the object that holds the camera rig. The home camera found in UpdateScene sits
        /// at ".../WatchBuildingAnim/SubAnim/MainCamera", so two parents up is WatchBuildingAnim;
        /// the map camera "MainCamera_Home/Camera" needs only one parent to reach MainCamera_Home.
        /// </summary>
        public override GameObject GetMainCameraRootGo()
        {
            Camera cam = GetMainCamera();
            if ( IGameMapFactory.GetInstance().GetCurMapType() == EMapType.eHomeMap )
            {
                return cam.transform.parent.parent.gameObject;
            }
            return cam.transform.parent.gameObject;
        }
        
        /// <summary>
        /// Maps a map type to the pan component driving it: home uses homePanComp, PvE and PvP
        /// share mapPanComp, and any other type yields null.
        /// </summary>
        public MonoBehaviour GetPanComponent( EMapType type )
        {
            MonoBehaviour target = null;
            switch ( type )
            {
                case EMapType.eHomeMap:
                    target = this.homePanComp;
                    break;
                case EMapType.ePveMap:
                case EMapType.ePvpMap:
                    target = this.mapPanComp;
                    break;
            }
            return target;
        }
        
        /// <summary>
        /// Listens for a notice-channel change only while FreshListOutOfEntry reports true; when it
        /// returns false the handler is removed at once and no notice frame will open from it.
        /// </summary>
        private void ShareEntryPro()
        {
            IEventFactory.GetInstance().RegisterEvent( ( int )EClientEventCode.eGameClient_GameNoticeChannelChanged, this.ShowGameAnnounceFrame );

            if ( !IGameNetFactory.GetInstance().FreshListOutOfEntry() )
            {
                IEventFactory.GetInstance().UnregisterEvent( ( int )EClientEventCode.eGameClient_GameNoticeChannelChanged, this.ShowGameAnnounceFrame );
            }
        }

        /// <summary>
        /// One-shot handler: it removes itself first, so later channel changes do nothing, then
        /// opens the notice frame on tab index 1 only after the newbie guide has ended and notice
        /// data exists.
        /// </summary>
        private void ShowGameAnnounceFrame( EventDataBase eData )
        {
            Logger.LogMsg(" Unregister ShowGameAnnounceFrame!!! ");
            IEventFactory.GetInstance().UnregisterEvent( ( int )EClientEventCode.eGameClient_GameNoticeChannelChanged, this.ShowGameAnnounceFrame );

            if ( NewbieGuideStepMgr.GetInstance().IsGuideEnd() 
                && GameNoticeData.GetInstance().HasNoticeData() )
            {
                ActitRewdConl conl = GUIFrameMgrFactory.GetInstance().GetFrame( ( int )EFrameIndex.eGameNotice ) as ActitRewdConl;
                conl.tab.mCurTabIndex = 1; 
                GUIFrameMgrFactory.GetInstance().Active( ( int )EFrameIndex.eGameNotice );
            }
        }

        /// <summary>
        /// The bool only selects this overload. After the scene update it pans the map view to
        /// curMapId, which Start relies on when reopening a stored map.
        /// </summary>
        private void OnMapChanged( int lastMapId, int curMapId, bool PanMovePage )
        {
            this.OnMapChanged( lastMapId, curMapId );
            if ( null != this.mapPanComp )
            {
                this.mapPanComp.PanMovePage( curMapId, true, -1 );
            }
        }

        private void OnMapChanged( int lastMapId, int curMapId )
        {
            this.UpdateScene();
        }
        
        /// <summary>
        /// Looks the scene objects up again whenever any of the three key references is null, and
        /// resets lastMapType to eNone so the camera switch below runs after every fresh lookup.
        /// </summary>
        private void UpdateScene()
        {
            if ( null == this.homeRoot ||
                null == this.homeCam ||
                null == this.mapCam )
            {
                this.homeRoot = GameObject.Find( "HomeRoot" );
                this.mainCamera_Home = GameObject.Find( "MainCamera_Home" );
                this.home_LD = GameObject.Find( "Home_LD" );
                this.home_LD_Programming = GameObject.Find( "Home_LD_Programing" );
                this.homeCam = GameObject
                    .Find( "Home_LD_Programing/CameraAnimRoot/WatchBuildingAnim/SubAnim/MainCamera" ).GetComponent<Camera>();
                this.mapCam = GameObject.Find( "MainCamera_Home/Camera" ).GetComponent<Camera>();
                this.mapPanComp = this.mainCamera_Home.GetComponent( typeof( PanWithMultiLayerSky ) ) as PanWithMultiLayerSky;
                this.homePanComp = this.homeCam.transform.parent.parent.GetComponent<PanWithAnimation>();

                this.lastMapType = EMapType.eNone;
            }
            // When the map type has not changed, only the pan component is fetched again and its
            // crossable pages refreshed; the camera and page-scroll subscription stay as they
            // were.
            EMapType curMapType = IGameMapFactory.GetInstance().GetCurMapType();
            if ( curMapType == this.lastMapType )
            {
                this.mapPanComp = this.mainCamera_Home.GetComponent( typeof( PanWithMultiLayerSky ) ) as PanWithMultiLayerSky;
                if ( null != this.mapPanComp )
                {
                    this.RefreshMap();
                }
                return;
            }
            // On a type change the active half and main camera switch first, then the page-scroll
            // handler is removed when entering home and added when entering a map, so map paging
            // only drives SetCurMap while the map view is shown.
            this.FreshHomeSceneCamera( curMapType );
            //当为Home的时候会存在mapPanComp为null的情况
            if ( IGameMapFactory.GetInstance().GetCurMapType() == EMapType.eHomeMap )
            {
                if ( null != this.mapPanComp )
                {
                    this.mapPanComp.onPageScroll -= this.OnPageScroll;
                }
            }
            else
            {
                this.mapPanComp = this.mainCamera_Home.GetComponent( typeof( PanWithMultiLayerSky ) ) as PanWithMultiLayerSky;
                if ( null != this.mapPanComp )
                {
                    this.mapPanComp.onPageScroll += this.OnPageScroll;
                    this.RefreshMap();
                }
            }
            // Recording the type last makes the next call take the unchanged branch until the
            // factory reports another type.
            this.lastMapType = curMapType;
        }
        
        /// <summary>
        /// Needs every cached object from UpdateScene to be non-null. The home type shows Home_LD
        /// and Home_LD_Programing and hides HomeRoot and MainCamera_Home; any other type does the
        /// reverse, the matching camera becomes the main camera, and the chosen type is broadcast
        /// in an Event_SettingHomeSceneCamera.
        /// </summary>
        public void FreshHomeSceneCamera( EMapType curMapType )
        {
            Camera targetComp = null;
            if ( curMapType == EMapType.eHomeMap )
            {
                //---home
                this.homeRoot.SetActive( false );
                this.mainCamera_Home.SetActive( false );
                this.home_LD.SetActive( true );
                this.home_LD_Programming.SetActive( true );
                targetComp = this.homeCam;
            }
            else
            {
                //---map
                this.homeRoot.SetActive( true );
                this.mainCamera_Home.SetActive( true );
                this.home_LD.SetActive( false );
                this.home_LD_Programming.SetActive( false );
                targetComp = this.mapCam;
            }

            this.SetMainCamera( targetComp );

            IEventFactory.GetInstance().SendEvent( new Event_SettingHomeSceneCamera( curMapType ) );
        }

        
        /// <summary>
        /// Handler for the shop-gold click registered in Start; it only activates the PvE shop
        /// frame.
        /// </summary>
        private void OnHome2Shop( GameObject go, System.Object obj, string command )
        {
            GUIFrameMgrFactory.GetInstance().Active( ( int )EFrameIndex.ePveShop );
        }


        /// <summary>
        /// Turns the three camera control components on or off together by their names through the
        /// base EnableComponent.
        /// </summary>
        public void EnableCameraControl( bool flag )
        {
            this.EnableComponent( "PanCamera", flag );
            this.EnableComponent( "ScaleCamera", flag );
            this.EnableComponent( "RotCamera", flag );
        }

        /// <summary>
        /// Every input first broadcasts "hideDialogues", so any press closes open dialogues; only a
        /// single-point click then goes on to the building raycast.
        /// </summary>
        protected override void InputCallBack( InputAction inAct )
        {
            EventSystem.Instance().DispatchEvent("hideDialogues",null);
            Vector3 pos = new Vector3();
            switch ( inAct.id )
            {
                case InputActionID.IA_ONEPOINT_CLICK:
                    ClickHomeBuildings((( inAct as IA_OnePointClick ).pos));
                    break;
            }
        }

        /// <summary>
        /// Listener for the "battle" event registered in Start; it leaves this stage for the battle
        /// stage.
        /// </summary>
        void Play(EventBase be)
        {
            NextStage(EStageType.eStageBattle);
        }
        
        public bool notRaycast = false; //引导时不许点击建筑
        /// <summary>
        /// Raycasts the click against the "selectable" layer up to 10000 units and returns false
        /// when nothing is hit or when notRaycast blocks a guarded building; any hit that is not
        /// blocked returns true. The hit object gets a "Tremble" message even if the click is later
        /// blocked.
        /// </summary>
        private bool ClickHomeBuildings( Vector2 screenPos )
        {
            RaycastHit hit;
            int layerMask = 1 << ( LayerMask.NameToLayer( "selectable" ) );
            Camera mainCamera = GetMainCamera();
            if ( null == mainCamera )
            {
                Logger.Assert( false, " StageHome mainCamera is Null! " );
                return false;
            }
            Ray ray = mainCamera.ScreenPointToRay( new Vector3( screenPos.x, screenPos.y, 0 ) );

            if ( !Physics.Raycast( ray, out hit, 10000, layerMask ) )
            {
                return false;
            }
            hit.transform.SendMessage( "Tremble", SendMessageOptions.DontRequireReceiver );

            // bEventSend marks a branch that acted; when it stays false, the unlock fields filled
            // from the feature table choose which tip is shown at the end.
            bool bEventSend = false;
            int unlock_type = 0;
            int unlock_level = 0;
            int msg_id = 0;
            // Each condition assigns buildingName before comparing, so the branch that matches
            // leaves its own name here for the click event. The first six tests use Equals and the
            // last three use Contains.
            string buildingName = string.Empty;

            //----开启功能----
            if ( hit.transform.gameObject.name.Equals( buildingName = "FaithTower" ) )
            {
                //---不许点击---
                if( this.notRaycast )
                {
                    return false;
                }

                bool success = false;
                // success reports whether the tower feature is unlocked; the data's type, level
                // and message id are kept for the locked tip either way.
                feature_unlock_info.feature_unlock_info_data data = Formula_cs.IsFeatureUnlock( EHomeFeature.eHomeTower, out success );
                unlock_type = data.unlock_type;
                unlock_level = data.unlock_level;
                msg_id = data.msg;
                if ( success )
                {
                    // On the first click of a newly unlocked feature the home frame's new-feature
                    // halo is cleared; only the tower branch also notifies the server.
                    if ( LocalUserData.GetInstance().IsFirstClickFeature( EHomeFeature.eHomeTower ) )
                    {
                        HomeFrame hf = (HomeFrame)GUIFrameMgrFactory.GetInstance()
                            .GetFrame( ( int )EFrameIndex.eHome );
                        hf.ClearNewFeatureHalo();
                        UICommonUtil.NoticeServerFirstClickNewFeature( EHomeFeature.eHomeTower );
                    }

                    bEventSend = true;
                    GUIFrameMgrFactory.GetInstance().ForwardFrame( ( int )EFrameIndex.ePvpTowerInfoView, true );
                    TowerInfoTabFrame towFrame =
                        ( TowerInfoTabFrame )GUIFrameMgrFactory.GetInstance().GetFrame( ( int )EFrameIndex.ePvpTowerInfoView );
                    // ContentType is set after the frame has been forwarded, on the instance held
                    // by the frame manager.
                    towFrame.ContentType = 1;
                }
            }
            else if ( hit.transform.gameObject.name.Equals( buildingName = "Arena" ) )
            {
                //---不许点击---
                if( this.notRaycast )
                {
                    return false;
                }

                bool success = false;
                feature_unlock_info.feature_unlock_info_data data = Formula_cs.IsFeatureUnlock( EHomeFeature.eHomeArena, out success );
                unlock_type = data.unlock_type;
                unlock_level = data.unlock_level;
                msg_id = data.msg;
                if ( success )
                {
                    if ( LocalUserData.GetInstance().IsFirstClickFeature( EHomeFeature.eHomeArena ) )
                    {
                        HomeFrame hf = (HomeFrame)GUIFrameMgrFactory.GetInstance()
                            .GetFrame( ( int )EFrameIndex.eHome );
                        hf.ClearNewFeatureHalo();
                    }

                    bEventSend = true;
                    GUIFrameMgrFactory.GetInstance().ForwardFrame( ( int )EFrameIndex.eArenaHome, false );
                }
            }
            else if ( hit.transform.gameObject.name.Equals( buildingName = "coin" ) )
            {
                //---不许点击---
                if ( this.notRaycast ) 
                {
                    return false;
                }

                bool success = false;
                feature_unlock_info.feature_unlock_info_data data = Formula_cs.IsFeatureUnlock( EHomeFeature.eHomeRes, out success );
                unlock_type = data.unlock_type;
                unlock_level = data.unlock_level;
                msg_id = data.msg;
                if ( success )
                {
                    if ( LocalUserData.GetInstance().IsFirstClickFeature( EHomeFeature.eHomeRes ) )
                    {
                        HomeFrame hf = (HomeFrame)GUIFrameMgrFactory.GetInstance()
                            .GetFrame( ( int )EFrameIndex.eHome );
                        hf.ClearNewFeatureHalo();
                    }

                    bEventSend = true;
                    // Opens the map view at the current position index for the PvP map type, at
                    // normal difficulty.
                    ShowHome2Map(IGameMapFactory.GetInstance().GetCurMapPosIdxByMapType( EMapType.ePvpMap ),EStageDifficulty.eNormal);
                }
                
            }
            else if( hit.transform.gameObject.name.Equals( buildingName = "NewMap" ) )
            {
                //---不许点击---
                if( this.notRaycast )
                {
                    return false;
                }
                bEventSend = true;
                // Map id 0 makes ShowHome2Map open the latest map.
                ShowHome2Map( 0, EStageDifficulty.eNormal);
            }
            else if ( hit.transform.gameObject.name.Equals( buildingName = "Shop" ) )
            {
                //---不许点击---
                if ( this.notRaycast )
                {
                    return false;
                }

                bool success = false;
                feature_unlock_info.feature_unlock_info_data data = Formula_cs.IsFeatureUnlock( EHomeFeature.eHomeShop, out success );
                unlock_type = data.unlock_type;
                unlock_level = data.unlock_level;
                msg_id = data.msg;
                if ( success )
                {
                    if ( LocalUserData.GetInstance().IsFirstClickFeature( EHomeFeature.eHomeShop ) )
                    {
                        HomeFrame hf = (HomeFrame)GUIFrameMgrFactory.GetInstance()
                            .GetFrame( ( int )EFrameIndex.eHome );
                        hf.ClearNewFeatureHalo();
                    }

                    bEventSend = true;
                    // When no entry under key 1 is held in arenshop, arenaHandler.ShowRankList(0,
                    // 1) is called; otherwise an Event_ArenaDataChanged(0, 1) is raised straight
                    // away.
                    if ( !LocalUserData.GetInstance().arenshop.ContainsKey( 1 ) )
                    {
                        arenaHandler.ShowRankList( 0, 1 );
                    }
                    else
                    {
                        IEventFactory.GetInstance().SendEvent( new Event_ArenaDataChanged( 0, 1 ) );
                    }
                }
            }
            else if ( hit.transform.gameObject.name.Equals( buildingName = "Summon" ) ) //召唤师
            {
                //---不许点击---
                if( this.notRaycast )
                {
                    return false;
                }

                bEventSend = true;
                GUIFrameMgrFactory.GetInstance().ForwardFrame( ( int )EFrameIndex.eSummon, false );
            }
            else if ( hit.transform.gameObject.name.Contains( buildingName = "guanqia" ) )
            {
                bEventSend = true;
                this.onSelectLevel( hit.transform.gameObject );
            }
            else if ( hit.transform.gameObject.name.Contains( buildingName = "flag_unlock_feature" ) )
            {
                bEventSend = true;
                // Formats text 60003 with the feature name stored on the hit object's
                // NewFeatureMono and shows it in an OK box.
                string msgStr = Welvavex.Base.MLan.MLangMgr.Inst().GetTextById( 60003, hit.transform.gameObject.GetComponent<NewFeatureMono>().feature_name );
                MessageBox.Show( msgStr, EMsgBoxType.eOkBtn );
            }
            else if ( hit.transform.gameObject.name.Contains( buildingName = "Guild" ) )
            {
                //---不许点击---
                if( this.notRaycast )
                {
                    return false;
                }

                // Guild only loads the unlock data and never sets bEventSend, so a click here
                // always continues to the tip section below.
                bool success = false;
                feature_unlock_info.feature_unlock_info_data data = Formula_cs.IsFeatureUnlock( EHomeFeature.eGuild, out success );
                unlock_type = data.unlock_type;
                unlock_level = data.unlock_level;
                msg_id = data.msg;
            }

            // Sends an Event_Click3DBuilding carrying the name left in buildingName.
            if ( !buildingName.Equals( string.Empty ) )
            {
                //---TD埋点
                Event_Click3DBuilding _be = new Event_Click3DBuilding();
                _be.build_name = buildingName;
                IEventFactory.GetInstance().SendEvent( _be );
            }
            //---TD埋点

            if ( !bEventSend )
            {
                // Level unlocks insert unlock_level into the message. PvE unlocks treat
                // unlock_level as a story id and insert that story's map and position ids, so a
                // story on map 2, position 5 fills in "2" and "5". VIP unlocks show the message
                // text without arguments.
                if ( unlock_type == (int)EUnlockfeatureType.level )
                {
                    MessageBox.Show( MLangMgr.Inst().GetTextById( msg_id, unlock_level.ToString() ), EMsgBoxType.eTips );
                }
                else if ( unlock_type == (int)EUnlockfeatureType.pve )
                {
                    int need_map_id = Formula_cs.GetPVEStoryById( unlock_level ).map_id;
                    int need_pos_id = Formula_cs.GetPVEStoryById( unlock_level ).pos_id;
                    MessageBox.Show( MLangMgr.Inst().GetTextById( msg_id, need_map_id.ToString(), need_pos_id.ToString() ), EMsgBoxType.eTips );
                }
                else if ( unlock_type == (int)EUnlockfeatureType.vip )
                {
                    MessageBox.Show( MLangMgr.Inst().GetText( msg_id ), EMsgBoxType.eTips );
                }
            }
            return true;
        }

        /// <summary>
        /// Starts an async load for every role in formation group 1 and resets the placement offset
        /// so OnLoad3DRoleFinished lays the models out from x = -50.
        /// </summary>
        private void ShowHeros()
        {
            int group_id = 1;

            List<RoleData> rd_list = new List<RoleData>();
            rd_list = Formula_cs.GetRoleIdInForm( group_id );
            hero_z = -50;
            foreach( RoleData rd in rd_list )
            {
                int hero_id = rd.cardListData.hero_id;
                roleInfoData = Formula_cs.GetRoleInfo( hero_id );//find for the roleDb
                string rolePath = roleInfoData.avatar_name;
                string prefabPath2d = prefab_3dRolepath + rolePath + ".prefab";
                IResFact.Inst().LoadAssetAsync( prefabPath2d, this, "OnLoad3DRoleFinished", true );
            }
        }

        /// <summary>
        /// Destroys every spawned model and empties the list; Destroy calls this so the models do
        /// not outlive the stage.
        /// </summary>
        public void DestroyHero()
        {
            foreach ( GameObject ob in hero_list )
            {
                Object.Destroy( ob );
            }
            hero_list.Clear();
        }

        /// <summary>
        /// Models created by OnLoad3DRoleFinished, owned here until DestroyHero.
        /// </summary>
        System.Collections.Generic.List<GameObject> hero_list = new System.Collections.Generic.List<GameObject>();
        /// <summary>
        /// X position for the next loaded model; each load adds 60, giving -50, 10, 70 for three
        /// heroes.
        /// </summary>
        float hero_z = -50;
        int mapId = 1;
        //event Handler
        public virtual void OnLoad3DRoleFinished( string name, AssetRef asset )
        {
            asset.AddRef();
            Quaternion qua = Quaternion.identity;
            qua.eulerAngles = new Vector3( 0, 180, 0 );
            GameObject go = ( GameObject )GameObject.Instantiate( asset.Asset, new Vector3( 0, 22, 0 ), Quaternion.identity );
            //关闭寻路
            GameObject.Destroy( go.GetComponent<NavMeshAgent>() );
            go.transform.localPosition = new Vector3( this.hero_z, 22, 0 );
            hero_z += 60;
            go.transform.localRotation = qua;
            float scale = 1f / 100 * roleInfoData.scale_factor_battle;
            go.transform.localScale = new Vector3( scale, scale, scale );
            go.AddComponent( "RoleAnimationMonoHandler" );

            hero_list.Add( go );
        }
                
        /// <summary>
        /// Map id 0 means the factory's latest map. The cloud frame plays and
        /// FrameMask.ShowMask(10000) is shown, and OnTimerForHome2Map hides the mask once the cloud
        /// frame deactivates. Difficulty is set before the map so the map change sees it. The PvP
        /// or PvE main frame opens by the resulting map type, and the map id is stored for the next
        /// Start.
        /// </summary>
        public void ShowHome2Map( int mapid = 0, EStageDifficulty mapDiff = EStageDifficulty.eNormal)
        {
            home2Mapid = mapid;

            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack( true );

            DisplayCloudEffectFrame( this.OnTimerForHome2Map );

            FrameMask.GetInstance().ShowMask( 10000 );
            IGameMapFactory.GetInstance().SetCurMapDifficulty( mapDiff );
            int curMapId = ( home2Mapid == 0 ) ? IGameMapFactory.GetInstance().GetLatestMap() : home2Mapid;
            IGameMapFactory.GetInstance().SetCurMap( curMapId );
            // Unity's bool conversion here is false for a null or destroyed component, so the pan
            // is skipped before UpdateScene has found the map objects.
            if ( this.mapPanComp )
            {
                this.mapPanComp.PanMovePage( curMapId, true, -1 );
            }
            if ( IGameMapFactory.GetInstance().GetCurMapType() == EMapType.ePvpMap )
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame( ( int )EFrameIndex.ePvpMapMain, true );
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame( ( int )EFrameIndex.ePveMapNomalView, true );
            }
            this.showMapIDWhenEnter = curMapId;
        }

        /// <summary>
        /// Deactivation callback of the cloud frame for the home-to-map transition; it removes the
        /// mask ShowHome2Map put up.
        /// </summary>
        private void OnTimerForHome2Map()
        {
            FrameMask.GetInstance().HiddenMask();
        }

        /// <summary>
        /// Opens a map with one stage already chosen. It hides the home frame, plays the cloud
        /// effect with no callback, sets difficulty before the map and pans to it. The stage frame
        /// receives its stage and map ids before the normal view and then the stage view are
        /// forwarded, so the stage view ends up on top. It shows no mask and leaves
        /// showMapIDWhenEnter unchanged.
        /// </summary>
        public void ShowHome2Map_SelectedOneStage( int stageId, int mapid, EStageDifficulty mapDiff = EStageDifficulty.eNormal )
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack( true );
            GUIFrameMgrFactory.GetInstance().Deactive( ( int )EFrameIndex.eHome, true );
            this.DisplayCloudEffectFrame( null );
            IGameMapFactory.GetInstance().SetCurMapDifficulty( mapDiff );
            IGameMapFactory.GetInstance().SetCurMap( mapid );
            this.mapPanComp.PanMovePage( mapid, true, -1 );

            PveStageInfoFrame _infoFrame = 
            ( PveStageInfoFrame )GUIFrameMgrFactory.GetInstance()
                .GetFrame( ( int )EFrameIndex.ePveMapStageView );

            _infoFrame.curStageId = stageId;
            _infoFrame.curMapId = mapid;
            GUIFrameMgrFactory.GetInstance()
                .ForwardFrame( ( int )EFrameIndex.ePveMapNomalView, true );
            GUIFrameMgrFactory.GetInstance()
                .ForwardFrame( ( int )EFrameIndex.ePveMapStageView, true );
            
        }

        /// <summary>
        /// Returns to home: map 0 selects the home type, so the map-change callback switches the
        /// scene back. Clearing showMapIDWhenEnter makes the next Start stay on the home view, and
        /// the home frame opens when the cloud frame deactivates.
        /// </summary>
        public void ShowMap2Home()
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack( true );

            DisplayCloudEffectFrame( this.OnTimerForMap2Home );
            IGameMapFactory.GetInstance().SetCurMap( 0 );
            this.showMapIDWhenEnter = 0;

        }

        private void OnTimerForMap2Home()
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame( ( int )EFrameIndex.eHome, true );
        }

        /// <summary>
        /// The callback is stored before the cloud frame is activated so it is in place when that
        /// frame deactivates; null is passed when nothing should follow.
        /// </summary>
        private void DisplayCloudEffectFrame( Void_Void onFrameDeactive )
        {
            CloudEffectFrame _cFrame = GUIFrameMgrFactory.GetInstance().GetFrame( ( int )EFrameIndex.eCloudEffect ) as CloudEffectFrame;

            _cFrame.deactiveCb = onFrameDeactive;
            GUIFrameMgrFactory.GetInstance().Active( ( int )EFrameIndex.eCloudEffect );
        }

        //获取相机视角的起始位置
        public GameObject GetCurMapInitPt()
        {
            // Builds the init point path from the current map id, so map 3 gives
            // "Init_Group/map3/InitCamera3" under the root found in Start.
            int curMap = IGameMapFactory.GetInstance().GetCurMap();

            return this.rootGo.transform.Find( "Init_Group/map" + curMap + "/InitCamera" + curMap ).gameObject;
        }

        /// <summary>
        /// Uses the FollowTargetCamera on the camera root chosen by GetMainCameraRootGo, which
        /// refreshes the scene first, to move toward the target over duration seconds.
        /// </summary>
        public void MoveCameraToTargetPos( GameObject targetGo, float duration = 0.1f )
        {
            FollowTargetCamera fTargetCam = this.GetMainCameraRootGo().GetComponent( typeof( FollowTargetCamera ) ) as FollowTargetCamera;
            fTargetCam.LookAtOtherAndMoveGO( targetGo, null, false, true, true, duration );
        }

        public void MoveCameraToInitPos( float duration = 0.1f )
        {
            GameObject moveTarget = this.GetCurMapInitPt();
            this.MoveCameraToTargetPos( moveTarget, duration );
        }

        public GameObject GetMapRootGo()
        {
            return this.rootGo;
        }

        /// <summary>
        /// Page-scroll handler attached only while a map type is shown. The destination page
        /// becomes the current map, and the crossable pages are recomputed for it.
        /// </summary>
        public bool OnPageScroll( int desSceneIdx, int curSceneIdx )//ative page index,current page index
        {
            if ( null == this.mapPanComp )
            {
                return false;
            }

            IGameMapFactory.GetInstance().SetCurMap( desSceneIdx );
            this.RefreshMap();
            return true;
        }

        /// <summary>
        /// eGray shares eBlack's value, so both pass 1 to ChangeColor and eColor passes 0.
        /// </summary>
        public enum EBuildColor
        {
            eColor,
            eBlack,
            eGray = eBlack,
        }

        /// <summary>
        /// Passes the color as an int to every ChangeMeshTexture component found under the
        /// building.
        /// </summary>
        public void ChangeBuildingColor( GameObject buildGo, EBuildColor color )
        {
            int tmpColor = (int)color;
            Component[] meshes = buildGo.transform.GetComponentsInChildren( typeof( ChangeMeshTexture ) );
            for ( int i = 0, iMax = meshes.Length; i < iMax; ++i )
            {
                ( meshes[i] as ChangeMeshTexture ).ChangeColor( tmpColor );
            }
        }

        /// <summary>
        /// On map 0 only page 0 can be crossed. On any other map page 0 is closed and pages 1 to 13
        /// open up to the latest map: with latest map 4, pages 1 to 4 are open and 5 to 13 are
        /// closed.
        /// </summary>
        private void RefreshMap()
        {
            int latestMapIdx = IGameMapFactory.GetInstance().GetLatestMap();
            if ( IGameMapFactory.GetInstance().GetCurMap() == 0 )
            {
                this.mapPanComp.SetCanCross( 0, true );
                for ( int i = 1; i <= 13; i++ )
                {
                    this.mapPanComp.SetCanCross( i, false );
                }
            }
            else
            {
                this.mapPanComp.SetCanCross( 0, false );
                for ( int i = 1; i <= 13; i++ )
                {
                    this.mapPanComp.SetCanCross( i, i <= latestMapIdx );
                }
            }
        }

        /// <summary>
        /// Event raised by ClickHomeBuildings with the hit object whose name contains "guanqia".
        /// </summary>
        public delegate void OnSelectLevel( GameObject go );
        public event OnSelectLevel onSelectLevel;
        /// <summary>
        /// Role table row read by OnLoad3DRoleFinished for the model scale; ShowHeros overwrites it
        /// for each role it queues.
        /// </summary>
        private role_info.role_info_data roleInfoData;


        /// <summary>
        /// Map id requested by the last ShowHome2Map call, where 0 stands for the latest map.
        /// </summary>
        private int home2Mapid = 0;
        private int map2homeid = 0;


        private GameMapCommonUtil mapUtilInstance = null;
        /// <summary>
        /// Fetches the GameMapCommonUtil singleton on first use, caches it until Shutdown, and
        /// forwards the call to it; Start runs this before choosing which map to show.
        /// </summary>
        public void FreshCurMapIdx_Diff()
        {
            if ( mapUtilInstance == null )
            {
                mapUtilInstance = Welvavex.Logic.Scene.GameMapCommonUtil.GetInstance();
            }
            mapUtilInstance.FreshCurMapIdx_Diff();
        }



    }
}
