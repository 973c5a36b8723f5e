/*
 * Shows the supply items of one Dott stage as a shop list and lets the player claim one of them.
 * The stage id is set from outside through SetdottStageId. The base shop frame then pulls the rows
 * from GetShopDataList and fills each cell through UpdateOneListItem. Each cell's button carries
 * the item id, which ChooseOneGoods sends to the server while the frame is active and its handlers
 * are registered. On success the local current stage is updated, SucceedCb runs, a result tip is
 * shown and the frame closes itself.
 */
using System;
using System.Collections;
using Welvavex.Base.MLan;
using Welvavex.Base;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Base.Util;
using Welvavex.Logic.UI;
using Welvavex.Base.Db;
using static Welvavex.Base.Db.guard_tower_item_info;
using static Welvavex.Base.Db.tve_stage_info;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 详细商店界面（选择具体商品的窗口）
    /// </summary>
    public class DottSupplyDetail : ShopFrame, IDottDetailBaseFrame
    {
        /// <summary>
        /// Invoked once per successful claim, after the local stage id has been updated and before
        /// the tip and close; a null value means no callback runs.
        /// </summary>
        public Void_Void SucceedCb;   //成功兑换后的回调

        /// <summary>
        /// 当前兑换界面对应的大关卡Id
        /// </summary>
        protected int mDottStageId;

        /// <summary>
        /// Reference taken in OnLoadFinished and given back in OnRelease.
        /// </summary>
        protected AssetRef frameAsset;

        public DottSupplyDetail( int id )
            : base( id )
        {
        }

        protected override void On2Home( UnityEngine.GameObject go, UnityEngine.Object obj, string command )
        {
            GUIFrameMgrFactory.GetInstance().Deactive( EUIID.UI_Shop_Detail, true );
        }

        protected override void OnShopBack( UnityEngine.GameObject go, UnityEngine.Object obj, string command )
        {
            GUIFrameMgrFactory.GetInstance().Deactive( EUIID.UI_Shop_Detail, true );
        }

        #region UI functional handlers

        /// <summary>
        /// 返回
        /// </summary>
        public virtual void FormBack( UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command )
        {
            GUIFrameMgrFactory.GetInstance().Deactive( EUIID.UI_Shop_Detail, true );
        }

        /// <summary>
        /// 物品购买
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        public virtual void ChooseOneGoods( UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command )
        {
            // Claims are only allowed for the player's current stage; for any other stage a tip is
            // shown and no request is sent.
            if ( mDottStageId != LocalUserData.GetInstance().GameActInstance.GetCurDottStageId() )
            {
                MessageBox.Show(MLangMgr.Inst().GetText(101105), EMsgBoxType.eTips, null, null);
                return;
            }
            CTSgainSupply cts = new CTSgainSupply();
            cts.GloryStageID = mDottStageId;
            // command is the item id that UpdateOneListItem wrote into the cell button's EventMsg,
            // so Index carries an item id rather than a list position.
            cts.Index = Convert.ToInt32( command );
            SocketClient.ShareInstance().SendMsg( cts, ( jd ) =>
            {
                STCgainSupply rsp = new STCgainSupply();
                rsp.Parse( jd );
                if ( rsp.code == ErrorCode.OK )
                {
                    //设置关卡Id
                    LocalUserData.GetInstance().GameActInstance.UpdateDottStageId( rsp.NewStageID );

                    if( SucceedCb != null )
                    {
                        SucceedCb();
                    }

                    // The tip is built from locally stored item data, looked up by the same id
                    // that was sent, not from the response.
                    ShowSucceedMessage( cts.Index );

                    GUIFrameMgrFactory.GetInstance().Deactive( EUIID.UI_Shop_Detail, true );
                }
                else
                {
                    // Failures are sent out as a "nethint" event carrying the server error code,
                    // and the frame stays open.
                    EventSystem.Instance().DispatchEvent( "nethint", rsp.code );
                }
            } );
        }

        private void ShowSucceedMessage( int index)
        {
            guard_tower_item_info_data gtiid = Formula_cs.GetGuardSupplyItem( index );
            if ( gtiid == null ) { Logger.Assert( false, " gurad_tower_item_info is null! for id:" + index ); return; }

            // Picks the first non-zero effect amount in the order tower restore, army restore,
            // hero attack. Example: tower 0, army 50, hero 30 gives count 50.
            int count = gtiid.hp_restore_tower != 0 ? gtiid.hp_restore_tower : gtiid.hp_restore_army != 0 ? gtiid.hp_restore_army : gtiid.ph_atk_hero != 0 ? gtiid.ph_atk_hero : -1;
            // The text id offset follows the same precedence: tower adds 0, army adds 2 and hero
            // attack adds 1. The example above therefore uses 70228 + 2, with 50 as the text
            // argument.
            int id    = 70228 + ( ( gtiid.hp_restore_tower != 0 ) ? 0 : ( gtiid.hp_restore_army != 0 ) ? 2 : ( gtiid.ph_atk_hero != 0 ) ? 1 : 0 ); //用数字ID返回对应序号的语言包
            MessageBox.Show( MLangMgr.Inst().GetTextById( id, new string[]{ count.ToString() } ), EMsgBoxType.eTips, null, null );
        }

        /// <summary>
        /// 返回底栏
        /// </summary>
        public virtual void BackBottom( UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command )
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack( false );
        }

        #endregion

        #region Life Cycle

        public override void OnInitOnce()
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            // Handlers are attached only while the frame is active and are removed in OnDeactive
            // using the same delegates. Without that removal, each reactivation would add another
            // copy, and one click would claim more than once.
            GUIEventMgr.funcs[( int )EUIEventID.eUIEID_Shop_Back] += this.FormBack;
            GUIEventMgr.funcs[( int )EUIEventID.eUIEID_Shop_Buy] += this.ChooseOneGoods;
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[( int )EUIEventID.eUIEID_Shop_Back] -= this.FormBack;
            GUIEventMgr.funcs[( int )EUIEventID.eUIEID_Shop_Buy] -= this.ChooseOneGoods;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
        }

        protected override void OnLoadFinished( string name, AssetRef asset )
        {
            frameAsset = asset;
            // AddRef keeps the asset alive for the frame's lifetime; OnRelease drops exactly this
            // one reference.
            frameAsset.AddRef();

            base.OnLoadFinished( name, asset );
        }

        public override void OnRelease()
        {
            base.OnRelease();

            if ( frameAsset != null )
            {
                frameAsset.Release();
                // Cleared so that a second OnRelease does not release the asset again.
                frameAsset = null;
            }
        }

        protected DottEnemyData GetStageInfo()
        {
            return LocalUserData.GetInstance().GameActInstance.GetDottEnemy( mDottStageId );
        }

        protected tve_stage_info_data GetTveStageInfo()
        {
            // This is a direct cast, so it throws if GetData returns anything other than
            // tve_stage_info_data.
            return ( tve_stage_info_data )GetStageInfo().GetData();
        }

        #endregion

        #region IDottDetailBaseFrame Members

        public int GetdottStageId()
        {
            return mDottStageId;
        }

        public void SetdottStageId( int v )
        {
            this.mDottStageId = v;
        }

        #endregion

        #region 继承的外部所需要求实现的列表和ITEM数据操作函数具体实现

        protected override ArrayList GetShopDataList()
        {
            // Built from whatever stage id is set when the base class asks, so SetdottStageId has
            // to be called before the list is filled.
            return new ArrayList(Formula_cs.GetSupplyItemList(GetdottStageId()));
        }

        protected override void UpdateBaseUI( UnityEngine.GameObject frameRoot )
        {
            if ( null == GetRoot() )
            {
                Logger.Assert( false, " GetRoot() is Null! " );
                return;
            }

            // Overwrites the title text and then reveals the grocer label; both lookups depend on
            // the "Tittle" path as it is spelled in the prefab.
            UILabel label = GetRoot().transform.FindChild( "Tittle/home_shop" ).GetComponent(typeof(UILabel)) as UILabel;
            if ( null != label )
            {
                label.text = MLangMgr.Inst().GetText( 101210 );
            }

            label = GetRoot().transform.FindChild( "Tittle/grocer_shop" ).GetComponent(typeof(UILabel)) as UILabel;
            if ( null != label )
            {
                label.enabled = true;
            }
        }

        protected override string GetItemPrefabPath()
        {
            return "UI/Prefab/Layer_Background/shop/ShopGrocerCell.prefab";
        }

        protected override void UpdateOneListItem( UnityEngine.GameObject cell, object data )
        {
            if ( null == cell || data == null )
            {
                Logger.Assert( false, " UpdateOnListItem " );
                return;
            }

            ShopGrocerItemMono shopItem = cell.GetComponent(typeof(ShopGrocerItemMono)) as ShopGrocerItemMono;
            if ( null == shopItem )
            {
                Logger.Assert( false, " ShopGrocerItemMono is Null! " );
                return;
            }

            guard_tower_item_info_data item = ( guard_tower_item_info_data )data;
            shopItem.nameStr = MLangMgr.Inst().GetText( item.name );
            shopItem.desStr = MLangMgr.Inst().GetTextById( item.explain, item );
            shopItem.texName = item.icon;
            // Same rule as ChooseOneGoods: the button is enabled only when this frame's stage is
            // the player's current stage.
            shopItem.getEnable = LocalUserData.GetInstance().GameActInstance.GetCurDottStageId() == mDottStageId;
            shopItem.Fresh();

            BtnMonoHandler btn = cell.transform.FindChild( "Button" ).GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            // This is the item id that ChooseOneGoods reads back as its command.
            btn.EventMsg = item.id.ToString();
        }

        #endregion
    }
}
