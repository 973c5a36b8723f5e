/*
 * Static helpers shared by the game's UI frames turn enum values such as quality, suit, fight
 * state and stage output into sprite names, resource paths, colours and localized text, and fill
 * card and battle button views from RoleData. The battle button path runs from UpdateArmyBtnUI
 * through UpDateBattleUIBtn to InitBtn, InitSoldierBtn and InitTeamBlood. These read BattleData,
 * register blood bars with TeamBlood, and can end by moving the kept buttons with a
 * RepositionBtnPosMono. Beyond the static colour and padding tables the class keeps no state of
 * its own; it reads and writes the singletons BattleData, LocalUserData, MLangMgr,
 * GUIFrameMgrFactory and TeamBlood. RegisterLeveUp and UnregisterLevelUp must be called as a pair
 * so that PlayerLvUp is not left subscribed to the level-up event.
 */
namespace Welvavex.Logic.UI.Frame
{
	using System;
	using System.Collections.Generic;

	using Welvavex.Base.Util;
	using Welvavex.Base.UI;
	using Welvavex.Base.MLan;
	using Welvavex.Base.Event;
	using Welvavex.Base.Res;
	using Welvavex.Logic.Role;
	using Welvavex.Logic.Role.CoDef;
	using Welvavex.Logic.CoDef;
	using Welvavex.Logic.UData;
	using Welvavex.Logic.BattleTeam;
	using Welvavex.Logic.UI;

	using UnityEngine;
	using static Welvavex.Base.Db.card_list;
	using static Welvavex.Base.Db.card_info;
	using Welvavex.Base.NetWork;

	///<summary> 用于其中的辅助函数
	///</summary>
	public static class UtilForFrame
	{
		/// <summary> 装备图标路径 </summary>
		public static string EquipFileBasePath = "UI/Textures/EquipmentIcon";

		/// <summary> 锁定的卡牌文字颜色 </summary>
		public static Color lockedColor = new Color(0.49411765f, 0.47843137f, 0.47843137f, 1);

		/// <summary> boss配置表是否解锁的颜色 </summary>
		public static Color bossUnLock = new Color(0.95294118f, 1f, 0.32941177f, 1);

		/// <summary> 战斗AI 按钮的颜色 </summary>
		public static Color[] battleAIBtnColor = new Color[]
		{
			new Color(1f, 1f, 1f),
			new Color(0.1254902f, 1f, 0.5254902f),
			new Color(1f, 0.85882354f, 0f),
			new Color(1f, 0.1254902f, 0.8039216f)
		};

		/// <summary> 战斗AI 按钮的图片 </summary>
		public static string[] battleAIBtnSpriteName = new string[] { "top_blue", "top_red", "top_blue", "top_purple" };

		/// <summary> 卡牌背景 图片色彩 </summary>
		public static Color[] btnBackGroundColor = new Color[]
		{
			new Color(1f, 1f, 1f),
			new Color(0.11372549f, 1f, 0.31764707f),
			new Color(0.25490198f, 0.5921569f, 1f),
			new Color(1f, 0.25490198f, 1f),
			new Color(0f, 0f, 0f)
		};

		/// <summary> tab页签 选中后的Label颜色 </summary>
		public static Color tabSelectedColor = new Color(0.49803922f, 0.88627451f, 0.64313725f, 1);
		/// <summary>
		/// Label colour for tabs that are not selected; the counterpart of tabSelectedColor.
		/// </summary>
		public static Color tabUnSelectedColor = Color.white;
		

		/// <summary>
		/// Indexes btnBackGroundColor by the quality's numeric value minus one, so a value of 1
		/// picks entry 0 (white) and 5 picks entry 4 (black). The table has five entries, so any
		/// value outside 1 to 5 throws IndexOutOfRangeException.
		/// </summary>
		public static Color GetBtnBGColorByQuality(EQuality quality)
		{
			return btnBackGroundColor[(int)quality - 1];
		}

		/// <summary>
		/// Maps the three fight states to fixed language text IDs. Any other state fails
		/// Logger.Assert and returns -1, so -1 marks a state with no text.
		/// </summary>
		public static int GetBattleAITextByFightState(EFightState state)
		{
			int textID = -1;
			switch(state)
			{
			case EFightState.eOffense:
				textID = 70020;
				break;
			case EFightState.eDefense:
				textID = 70021;
				break;
			case EFightState.eRaid:
				textID = 70022;
				break;
			default:
				Logger.Assert(false,"Not found EFightState>>"+state.ToString()+" into EBattleAI_BtnLabelTextID");
				break;
			}

			return textID;
		}

		/// <summary>
		/// Resolves the tip text for the same three fight states through MLangMgr aliases. An
		/// unmapped state fails the assert and returns an empty string.
		/// </summary>
		public static string GetAITipsByFighState(EFightState state)
		{
			string aTips = string.Empty;
			switch(state)
			{
			case EFightState.eOffense:
				aTips = MLangMgr.Inst().GetTextByAlias("attack_tips");
				break;
			case EFightState.eDefense:
				aTips = MLangMgr.Inst().GetTextByAlias("defense_tips");
				break;
			case EFightState.eRaid:
				aTips = MLangMgr.Inst().GetTextByAlias("invade_tips");
				break;
			default:
				Logger.Assert(false,"Not found EFightState>>"+state.ToString()+" into EBattleAI_BtnLabelTextID");
				break;
			}
			
			return aTips;
		}

		/// <summary>
		/// Returns the suit sprite name. A value outside the four suits falls through the switch
		/// and returns an empty string without asserting, unlike GetQualityStr.
		/// </summary>
		public static string GetSuitsResName(ESuit suits)
		{
			string resName = string.Empty;
			
			switch (suits) {
				case ESuit.eSpade:
					resName = "Spade";
					break;
				case ESuit.eHeart:
					resName = "Heart";
					break;
				case ESuit.eClub:
					resName = "Club";
					break;
				case ESuit.eDiamond:
					resName = "Diamond";
					break;
			}

			return resName;
		}

		/// <summary>
		/// Thin wrapper over MLangMgr.Inst().GetText; GetLang does the same lookup.
		/// </summary>
		public static string GetTextByLangId(int langId)
		{
			return MLangMgr.Inst().GetText(langId);
		}

		/// <summary> 由花色获取攻击类型的图标 </summary>
		public static string GetAttackIconBySuit(ESuit suit,bool normal = true)
		{
			string resName = string.Empty;
			
			switch (suit) {
				case ESuit.eSpade:
					resName = "icon_sword";
					break;
				case ESuit.eHeart:
					resName = "icom_magic";
					break;
				case ESuit.eClub:
					resName = "icon_arrow";
					break;
				case ESuit.eDiamond:
					resName = "icon_sheld";
					break;
			}

			// The suffix picks the icon variant: for example eHeart with normal false gives
			// "icom_magic2". A suit outside the four yields just "1" or "2".
			if(normal){
				resName += "1";
			}else{
				resName += "2";
			}

			return resName;
		}

		/// <summary> 由属性获取的品质 </summary>
		public static string GetGradeResName(EQuality grade)
		{
			// Picks the small card frame sprite for each of the five qualities; any other value
			// returns an empty string.
			string resName = string.Empty;
			
			switch (grade) {
				case EQuality.eWhite:
					resName = "card_white_s";
					break;
				case EQuality.eGreen:
					resName = "card_green_s";
					break;
				case EQuality.eBlue:
					resName = "card_blue_s";
					break;
				case EQuality.ePurple:
					resName = "card_purple_s";
					break;
				case EQuality.eOrange:
					resName = "card_orange_s";
					break;
			}
			
			return resName;
		}
		
		/// <summary>
		/// Builds the prefab file name from a quality prefix, for example eBlue gives
		/// "Blue_Prefab.prefab". An unmapped value leaves the prefix empty, and the method still
		/// appends the suffix.
		/// </summary>
		public static string GetCardPrefabPathByEQuality(EQuality suit)
		{
			string resName = string.Empty;
			
			switch (suit) {
				case EQuality.eWhite:
					resName = "White_";
					break;
				case EQuality.eGreen:
					resName = "Green_";
					break;
				case EQuality.eBlue:
					resName = "Blue_";
					break;
				case EQuality.ePurple:
					resName = "Purple_";
					break;
				case EQuality.eOrange:
					resName = "Orange_";
					break;
			}

			return resName + "Prefab.prefab";
		}

		/// <summary>
		/// Same colour words as the prefab prefixes, without the underscore. Unmapped values fail
		/// the assert and return an empty string.
		/// </summary>
		public static string GetQualityStr(EQuality eq1)
		{
			string result = string.Empty;

			switch(eq1)
			{
			case EQuality.eWhite:
				result = "White";
				break;
			case EQuality.eGreen:
				result = "Green";
				break;
			case EQuality.eBlue:
				result = "Blue";
				break;
			case EQuality.ePurple:
				result = "Purple";
				break;
			case EQuality.eOrange:
				result = "Orange";
				break;
			default:
				Logger.Assert(false," UtilForFrame -->GetQualityStr "+eq1.ToString()+"not found!");
				break;
			}

			return result;
		}

		/// <summary>
		/// Only 1 is turned into the ace letter; every other value, including 11 to 13, zero or
		/// negatives, is printed as its decimal number.
		/// </summary>
		public static string GetPokerNumberByInt(int num)
		{
			if(num == 1)
			{
				return "A";
			}
			else
			{
				return num.ToString();
			}
		}

		/// <summary>
		/// Sprite name for the stage reward type: gold or gem. Other types return an empty string.
		/// </summary>
		public static string GetStageOutputResName(EStageOutputType type)
		{
			string resName = string.Empty;
			
			switch (type) {
				case EStageOutputType.eGold:
					resName = "gold";
					break;
				case EStageOutputType.eDiamond:
					resName = "GEM";
					break;
			}
			
			return resName;
		}
		
		/// <summary>
		/// Selects the size suffix, "_L" or "_M", that the head icon helpers append to an avatar
		/// name.
		/// </summary>
		public enum EHeadIconSize{eLarge, eMiddle};
		/// 由头像文件名 basic_avatar 获取在UI小界面使用的sprite 资源名 
		public static string GetRoleHeadUISpriteByBasicAvatar(string basic_avatar, EHeadIconSize size)
		{
			// A null or empty avatar name returns an empty string at once, so callers never get a
			// bare suffix.
			if (string.IsNullOrEmpty(basic_avatar))
			{
				return string.Empty;
			}
			string spriteName = string.Empty;
			string sizeStr = string.Empty;
			switch (size)
			{
				case EHeadIconSize.eLarge:
					sizeStr = "_L";
					break;
				case EHeadIconSize.eMiddle:
					sizeStr = "_M";
					break;
				default:
					break;
			}
			
			// The result is only the avatar name plus suffix, for example "name" with eMiddle
			// gives "name_M", with no folder or extension, because it names a sprite rather than a
			// texture file.
			spriteName = basic_avatar + sizeStr;
			return spriteName;
		}

		/// 由头像文件名 basic_avatar 获取显示在界面的头像贴图资源路劲 
		public static string GetRoleHeadIconByBasicAvatar(string basic_avatar, EHeadIconSize size)
		{
			if (string.IsNullOrEmpty(basic_avatar))
			{
				return string.Empty;
			}
			string path = string.Empty;
			string sizeStr = string.Empty;
			string basePath = "UI/Textures/Potrait/";
			switch (size)
			{
				case EHeadIconSize.eLarge:
					sizeStr = "_L";
					break;
				case EHeadIconSize.eMiddle:
					sizeStr = "_M";
					break;
				default:
					break;
			}

			// For avatar "name" and eLarge this yields "UI/Textures/Potrait/name_L.png". MakeCard
			// and MakeASquareCard build the same folder and suffix themselves, but without ".png".
			path = basePath + basic_avatar + sizeStr + ".png";
			return path;
		}

		/// 获取 my deck 界面中的玩家头像 
		public static string GetPlayerHeadIcon()
		{
			string userHeadIcon = string.Empty;

			// Walks three lookups: form set key 1, then slot key 1 inside it, then the role whose
			// id is that slot's card id. It returns that role's large head icon path. Each missing
			// level fails an assert and returns an empty string.
			if (!LocalUserData.GetInstance().formDatasDic.ContainsKey(1))
			{
				Logger.Assert(false, "error! formDatasDic not Contains Key[LocalUserData.ATK_FORM_ID]");
				return string.Empty;
			}
			Dictionary<int, FormListData> fds = LocalUserData.GetInstance().formDatasDic[1];
			if (!fds.ContainsKey(1))
			{
				Logger.Assert(false, "error! formDatasDic not Contains Key[LocalUserData.ATK_FORM_ID][1]");
				return string.Empty;
			}
			FormListData fd = fds[1];
			if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(fd.cardListData.id))
			{
				Logger.Assert(false, "error! roleDatasDic not Contains Key="+fd.cardListData.id);
				return string.Empty;
			}
			string  roleIconName = LocalUserData.GetInstance().roleDatasDic[fd.cardListData.id].roleHeroInfo.icon_name;
			string  roleIcon = UtilForFrame.GetRoleHeadIconByBasicAvatar(roleIconName, UtilForFrame.EHeadIconSize.eLarge);
			userHeadIcon = roleIcon;
			return userHeadIcon;
		}
		
		/// 获取 敌方士兵 图标路径 
		public static string GetEnemySoldierIconBySuit(int suit)
		{
			string aStr = "UI/Textures/Potrait/";
			string subStr = string.Empty;
			// The int is cast straight to ESuit. An unmapped value leaves the suit part empty, so
			// the path ends in "Icon_". No extension is added here.
			ESuit eSuit = (ESuit)suit;
			switch (eSuit)
			{
				case ESuit.eClub:
					subStr = "Club";
					break;
				case ESuit.eDiamond:
					subStr = "Diamond";
					break;
				case ESuit.eHeart:
					subStr = "Heart";
					break;
				case ESuit.eSpade:
					subStr = "Spade";
					break;
				default:
					break;
			}
			
			return aStr + "Icon_" + subStr;
		}
		
		public static string GetSoldierHeadIconByIconName(string icon_name)
		{
			string resPath = string.Empty;

			string prefix = "UI/Textures/Potrait/";

			// Concatenation treats a null icon_name as empty, giving "UI/Textures/Potrait/.png"
			// rather than throwing.
			resPath = prefix + icon_name + ".png";

			return resPath;
		}
		
		/// 获取符文 UI icon 贴图资源路径 
		public static string GetRuneIconFilePathByRuneInfoIconName(string icon_name)
		{
			string resPath = string.Empty;
			
			string prefix = "UI/Textures/ItemIcon/Rune_";
			
			// Unlike the portrait helpers, the rune path gets no extension; the icon name is
			// appended directly after the "Rune_" prefix.
			resPath = prefix + icon_name;
			
			return resPath;
		}

		public static string[] GetStringArrayOfMultiAliasArray(string[] alias)
		{
			// Localizes each alias in order into a new array of the same length. An empty input
			// gives an empty array, and a null input throws on Length.
			int aLen = alias.Length;
			string[] tmpStrAry = new string[aLen];

			for(int i=0; i<aLen; i++)
			{
				tmpStrAry[i] = MLangMgr.Inst().GetTextByAlias(alias[i]);
			}

			return tmpStrAry;
		}

		/// <summary> 根据基底do, 初始化基底上的12个按钮 </summary>
		public static void UpdateArmyBtnUI(Dictionary<int, string> aBtnGoStrList, GameObject go, bool withOutBlood = false, bool reposition = false)
		{
            Logger.Assert(null != go, "root is null!!");

            Transform aBtn_T = null;
            List<Transform> activeBtns = new List<Transform>();
            // Each entry maps a legion id to the child path of its button under go. Entries for
            // which UpDateBattleUIBtn returns null are left out of activeBtns. This happens when
            // the child path is missing, or when the legion has no role and is not in the first
            // dead-legion list.
            foreach (KeyValuePair<int, string> kvp in aBtnGoStrList)
            {
                int legionId = kvp.Key;
                aBtn_T = UpDateBattleUIBtn(legionId, kvp.Value, go, withOutBlood);
                if (null == aBtn_T)
                {
                    continue;
                }

                activeBtns.Add(aBtn_T);
            }

            if (reposition && 0 < activeBtns.Count)
            {
                //reposition
                Component[] cs = go.GetComponentsInChildren(typeof(RepositionBtnPosMono));
                // The layout depends on whether the count of kept buttons is even: 4 buttons use
                // EBtnPosType value 1, 3 buttons use value 0. The first RepositionBtnPosMono under
                // go with that type is used. If none matches, the buttons keep their current
                // positions.
                EBtnPosType etype = (EBtnPosType)(activeBtns.Count%2==0? 1: 0);
                RepositionBtnPosMono mono = null;
                foreach (Component comp in cs)
                {
                    RepositionBtnPosMono rbmono = comp as RepositionBtnPosMono;
                    if (null == rbmono)
                    {
                        continue;
                    }

                    if (rbmono.mPosType == etype)
                    {
                        mono = rbmono;
                        break;
                    }
                }

                if (null == mono)
                {
                    return;
                }

                // Buttons get consecutive position indices starting at the mono's offset, in the
                // order they were added, which follows the dictionary's enumeration order. For
                // example, an offset of 2 with three buttons gives indices 2, 3 and 4.
                int offset = mono.GetIndexOffset(activeBtns.Count, etype);
                foreach (Transform active in activeBtns)
                {
                    mono.SetBtnPos(active.gameObject, offset ++);
                }
            }
		}

        public static Transform UpDateBattleUIBtn(int btnId, string aBtnGoStr, GameObject go, bool withOutBlood = false)
        {
            // Returns null when the button child is missing, so UpdateArmyBtnUI skips it.
            Transform aBtn_T = go.transform.FindChild(aBtnGoStr);
            if (null == aBtn_T)
            {
                return null;
            }

            // The suit number label and suit sprite are looked up without null checks, so every
            // button prefab must contain "suit/num" and "suit/suit".
            UILabel cardNum_L = aBtn_T.FindChild("suit/num").GetComponent<UILabel>();
            UISprite cardSuit_S = aBtn_T.FindChild("suit/suit").GetComponent<UISprite>();

            MonoBehaviour aBtnHandler = aBtn_T.GetComponent<BtnMonoHandler>();

            int aCardNum = -1;

            // Legions the player has a role for get a filled button. Any other id takes the empty
            // or dead branch below.
            if (BattleData.GetInstance().playerRoleDic.ContainsKey(btnId))
            {
                RoleData rd = BattleData.GetInstance().playerRoleDic[btnId];

                // Read with the indexer, so a legion present in playerRoleDic must also exist in
                // mLegionDataDic, or KeyNotFoundException is thrown.
                BattleLegionData bldata = BattleData.GetInstance().mLegionDataDic[btnId];

                // The handler's event is set to eNone and the legion id is carried as the message
                // string, so click handling can recover which legion was pressed.
                if (null != aBtnHandler)
                {
                    (aBtnHandler as BtnMonoHandler).eventID = GUIFrameEventID.eNone;
                    (aBtnHandler as BtnMonoHandler).EventMsg = btnId.ToString();
                }

                bool isArmyAlive = false;
                // A legion key with a null role skips all visual setup but still stores the button
                // on its legion data.
                if (rd != null)
                {
                    isArmyAlive = true;
                    InitBtn(aBtn_T.FindChild("Hero"), rd, btnId, withOutBlood);
 
                    aCardNum = rd.cardInfoData.number;
                    cardNum_L.text = Formula_cs.ConvertCardNumber(aCardNum);
                    cardSuit_S.spriteName = GetSuitsResName((ESuit)rd.cardInfoData.suits);

                    //--初始化士兵---
                    InitSoldierBtn(aBtn_T.FindChild("Soldier"), rd, btnId, withOutBlood);
                }

                // Links the legion data to this button object so later battle updates can reach
                // it.
                if (null != bldata)
                {
                    bldata.BtnGO = aBtn_T.gameObject;
                }
            }
            else
            {
                Transform hero_T = aBtn_T.FindChild("Hero");
                Transform soldier_T = aBtn_T.FindChild("Soldier");

                Transform btn_Parent = hero_T.parent;

                // A legion that is neither owned nor in the first dead-legion list is hidden: both
                // halves are deactivated, and the parent loses its collider and is deactivated.
                // btn_Parent is then cleared, so the caller drops it. Dead legions keep their
                // visuals and return the parent, so they still take part in repositioning.
                if (!BattleData.GetInstance().mDieLegionList[0].Contains(btnId))
                {
                    InitEmptyBtn(hero_T);
                    InitEmptyBtn(soldier_T);

                    EnabelBtn(btn_Parent.gameObject, false, true);
                    btn_Parent = null;
                }

                aCardNum = -1;

                (aBtnHandler as BtnMonoHandler).eventID = GUIFrameEventID.eNone;
                (aBtnHandler as BtnMonoHandler).EventMsg = btnId.ToString();

                return btn_Parent;
            }

            // Returns the button transform for legions with a role, which is what UpdateArmyBtnUI
            // repositions.
            return aBtn_T;
        }

        /// <summary>
        /// 当玩家卡组内没有士兵时, 直接隐藏士兵相关的图标
        /// </summary>
        public static void InitEmptyBtn(Transform btnRootTran)
        {
            // A null root only fails an assert. Otherwise the whole hero or soldier subtree is
            // deactivated.
            if(null == btnRootTran)
            {
                Logger.Assert(false, " Empty Btn is Null!");
                return;
            }

            btnRootTran.gameObject.SetActiveRecursively(false);
        }

        public static void InitBtn(Transform btnRootTran, RoleData rd, int legionId, bool withOutBlood = false)
        {
            // Turns the hero half back on, then rebuilds its icon, quality frame, stars, dead and
            // no-army markers and, unless withOutBlood, its blood bar.
            btnRootTran.gameObject.SetActiveRecursively(true);

            string icon = GetRoleHeadIconByBasicAvatar(rd.roleHeroInfo.icon_name, EHeadIconSize.eLarge);
            Transform army_T = btnRootTran.FindChild("Icon/Army");
            army_T.gameObject.SetActiveRecursively(true);
            // The head icon texture is set through UITextureWrap by file path; the Army node is
            // found without a null check and must exist.
            UITextureWrap aIcon = army_T.GetComponent(typeof(UITextureWrap)) as UITextureWrap;
            aIcon.textureFileName = icon;

            UITexture aIconTex = army_T.GetComponent(typeof(UITexture)) as UITexture;
            if (null != aIconTex)
            {
                // Restores full colour, which InitDeadTeamBtn dims to 0.4 grey on the same
                // Icon/Army node, so a reused button no longer looks dead.
                aIconTex.color = new Color(1, 1, 1);
            }

            EquipUnderHandler colorMono = btnRootTran.parent.GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler;
            // Here the quality handler sits on the button's parent, while InitDeadTeamBtn looks
            // for it on the button itself.
            colorMono.SetState(rd.cardListData.quality);

            // ShowCardStart hides the star nodes above the card's star count.
            ShowCardStart(btnRootTran.FindChild("Star").gameObject, rd.cardListData.star);

            Transform deadSign_T = btnRootTran.FindChild("Icon/frame/DeadSign");

            if (null != deadSign_T)
            {
                GameObject deadSignGo = deadSign_T.gameObject;
                
                deadSignGo.SetActiveRecursively(false);
            }

            GameObject noArmyGo = btnRootTran.FindChild("Icon/NoArmy").gameObject;
            noArmyGo.SetActiveRecursively(false);

            if (!withOutBlood)
            {
                InitTeamBlood(btnRootTran, legionId, rd.roleHeroInfo.id);
            }
        }
        /// <summary> 士兵的图标不同于hero, 没有等级和星级 </summary>
        public static void InitSoldierBtn(Transform btnRootTran, RoleData rd, int legionId, bool withOutBlood = false)
        {
            if (null != btnRootTran)
            {
                btnRootTran.gameObject.SetActiveRecursively(true);
            }

            if (!withOutBlood)
            {
                // The soldier blood bar is keyed by the army role id, while InitBtn keys the
                // hero's by the hero role id, so one legion registers two TeamBlood entries.
                InitTeamBlood(btnRootTran, legionId, rd.roleArmyInfo.id);
            }
        }

        /// <summary> 初始化 BattleFrame 界面中的A方 3*4的按钮上的血量条 </summary>
        public static void InitTeamBlood(Transform btnRootTran, int legionId, int roleId)
        {
            // Registers the bar's foreground with TeamBlood for player A before scaling it from
            // the team's current and total force. mLegionDataDic must hold the legion and its
            // mTeamsDic must hold roleId, because both are read by indexer.
            GameObject bloodFore = btnRootTran.FindChild("Blood/Foreground").gameObject;

            TeamBlood.GetInstance().SetTeamBloodGo(EPlayerSide.ePlayerA, legionId, roleId, bloodFore);

            TeamBlood.GetInstance().ScaleBlood(EPlayerSide.ePlayerA, legionId, roleId,
                                               BattleData.GetInstance().mLegionDataDic[legionId].mTeamsDic[roleId].CurForce,
                                               BattleData.GetInstance().mLegionDataDic[legionId].mTeamsDic[roleId].TotalForce);
            /// 设置小队按钮引用
            if (BattleData.GetInstance().mLegionDataDic.ContainsKey(legionId))
            {
                // Stores the button root on the team entry for this role, alongside the
                // legion-level BtnGO set by the callers.
                BattleData.GetInstance().mLegionDataDic[legionId].mTeamsDic[roleId].BtnGO = btnRootTran.gameObject;
            }
        }

        public static void InitAIBtn(GameObject rootGo, Dictionary<int, string> aBtnGoStrList)
        {
            Logger.Assert(null != rootGo, "root is null!!");

            foreach (KeyValuePair<int, string> kvp in aBtnGoStrList)
            {
                int btnId = kvp.Key;
                Transform child = rootGo.transform.FindChild(kvp.Value);
                // The AI button name is built from the id, for example id 3 looks for
                // "BattleAI_Btn3". A missing outer child throws here, before the assert below can
                // report it.
                Transform aBtn_T = child.FindChild("BattleAI_Btn"+btnId.ToString());

                Logger.Assert(null != aBtn_T, "BattleAI_Btn is Null!!!");

                UILabel aBtnLabel = aBtn_T.FindChild("Label").GetComponent(typeof(UILabel)) as UILabel;
                aBtnLabel.text = string.Empty;

                UISprite aBackground = aBtn_T.FindChild("Background").GetComponent(typeof(UISprite)) as UISprite;
                // Resets every listed AI button to a blank label and the first, white entry of
                // battleAIBtnColor, with no event and the id as message.
                aBackground.color = battleAIBtnColor[0];

                MonoBehaviour aBtnHandler = aBtn_T.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
                Logger.Assert(null != aBtnHandler, " BtnMonoHandler is null !! in "+child.gameObject.name);

                (aBtnHandler as BtnMonoHandler).eventID = GUIFrameEventID.eNone;
                (aBtnHandler as BtnMonoHandler).EventMsg = btnId.ToString();
            }
        }
		

        /// <summary>
        /// Shows a team as dead. Unlike InitBtn, each child here is optional and skipped when
        /// missing. The button gets its stars, a hidden no-army marker, a dimmed icon, the quality
        /// frame, a visible dead sign and a hidden blood bar.
        /// </summary>
        public static void InitDeadTeamBtn(GameObject btnGo, ref string textureName, RoleData rd)
        {
            if (null != btnGo)
            {
                btnGo.SetActiveRecursively(true);

                Transform btnGoTran = btnGo.transform;
                Transform transTmp_T = btnGoTran.FindChild("Star");
                if (null != transTmp_T)
                {
                    ShowCardStart(transTmp_T.gameObject, rd.cardListData.star);
                }

                transTmp_T = btnGoTran.FindChild("Icon/NoArmy");
                if (null != transTmp_T)
                {
                    transTmp_T.gameObject.SetActiveRecursively(false);
                }

                /// army
                Transform army_T = btnGoTran.FindChild("Icon/Army");
                if (null != army_T)
                {
                    GameObject armyGoTmp = army_T.gameObject;
                    UITextureWrap textureWrap =
                    army_T.GetComponent(typeof(UITextureWrap)) as UITextureWrap;
                    if (null != textureWrap)
                    {
                        // textureName works both ways: a non-null value is applied to the icon,
                        // while null is filled with the icon's current file name so the caller can
                        // reuse it on later calls.
                        if (textureName != null)
                        {
                            textureWrap.textureFileName = textureName;
                        }
                        else
                        {
                            textureName = textureWrap.textureFileName;
                        }
                    }

                    // Unity names instances "(Clone)" after their prefab, so this finds a skill
                    // effect spawned from StageBattleFrame.SkillEffect under the button's parent
                    // and destroys it.
                    transTmp_T = btnGoTran.parent.FindChild(StageBattleFrame.SkillEffect + "(Clone)");
                    if (null != transTmp_T)
                    {
                        GameObject.Destroy(transTmp_T.gameObject);
                    }

                    UITexture texture =
                        army_T.GetComponent(typeof(UITexture)) as UITexture;

                    // The icon is dimmed to 0.4 grey on its UITexture, or on a UISprite when there
                    // is no texture component.
                    if (null != texture)
                    {
                        texture.color = new Color(0.4f, 0.4f, 0.4f);
                    }
                    else
                    {
                        UISprite zshisprite =
                            army_T.GetComponent(typeof(UISprite)) as UISprite;
                        if (null != zshisprite)
                        {
                            zshisprite.color = new Color(0.4f, 0.4f, 0.4f);
                        }
                    }
                }

                transTmp_T = btnGoTran.FindChild("Icon/frame/Background");
                if (null != transTmp_T)
                {
                    // The quality state is only applied when both the frame background and an
                    // EquipUnderHandler on the button itself exist.
                    EquipUnderHandler handler = btnGoTran.GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler;
                    if (null != handler)
                    {
                        handler.SetState(rd.cardListData.quality);
                    }
                }

                /// deadSign
                transTmp_T = btnGoTran.FindChild("Icon/frame/DeadSign");
                if (null != transTmp_T)
                {
                    GameObject deadSignGo = transTmp_T.gameObject;

                    deadSignGo.SetActiveRecursively(true);
                }

                /// blood
                transTmp_T = btnGoTran.FindChild("Blood/Foreground");
                if (null != transTmp_T)
                {
                    GameObject bloodGo = transTmp_T.gameObject;

                    bloodGo.SetActiveRecursively(false);
                }
            }
        }

        /// <summary> 按钮的enabel 和 action </summary>
        public static void EnabelBtn(GameObject btnGo, bool enabel, bool setActive = false)
        {
            // A null object is ignored. The BoxCollider is toggled to control input, and with
            // setActive the whole subtree is also shown or hidden to match. The collider is used
            // without a null check, unlike EnableButtonGo.
            if (null == btnGo)
            {
                return;
            }

            BoxCollider collid = btnGo.GetComponent(typeof(BoxCollider)) as BoxCollider;
            collid.enabled = enabel;

            if (setActive)
            {
                btnGo.SetActiveRecursively(enabel);
            }
        }

        public static void InitReliefTroop(RoleData rd, int legionId, GameObject dieLegionUI)
        {
            // Either null argument stops the method. Each assert checks one argument, so the
            // failing one is the one reported.
            if (null == dieLegionUI
                || rd == null)
            {
                Logger.Assert(null != dieLegionUI, " dieLegion UI is Null! ");
                Logger.Assert(!(null == rd), " rd UI is Null! ");
                return;
            }

            Transform dieLegionUI_T = dieLegionUI.transform;
            UISprite cardSuit_S = dieLegionUI_T.FindChild("suit/suit").GetComponent<UISprite>();
            cardSuit_S.spriteName = GetSuitsResName((ESuit)rd.cardInfoData.suits);

            // Fills a replacement legion's view: suit sprite, hero and soldier halves, both always
            // with blood bars since withOutBlood is left false.
            InitBtn(dieLegionUI_T.FindChild("Hero"), rd, legionId);
            InitSoldierBtn(dieLegionUI_T.FindChild("Soldier"), rd, legionId);

            // Read with the indexer, so the legion must already be in mLegionDataDic, or
            // KeyNotFoundException is thrown.
            BattleLegionData bldata = BattleData.GetInstance().mLegionDataDic[legionId];
            if (null != bldata)
            {
                bldata.BtnGO = dieLegionUI;
            }

            MonoBehaviour aBtnHandler = dieLegionUI_T.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            if (null != aBtnHandler)
            {
                (aBtnHandler as BtnMonoHandler).eventID = GUIFrameEventID.eNone;
                (aBtnHandler as BtnMonoHandler).EventMsg = legionId.ToString();
            }
        }

        #region 倒计时界面
        public static void ActiveCountDownFrame(int second)
        {
            GUIFrame f = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCountDown);
            // The frame registered as eCountDown is cast to CountDownFrame before its state is
            // checked, so it must be that type.
            CountDownFrame dFrame = (CountDownFrame)f;
            // A closed frame is opened, brought to the front, then given the time. An open one
            // gets the new time and a ReFresh instead, so calling again while it shows restarts
            // the display.
            if (!f.IsActive())
            {
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eCountDown);
                GUIFrameMgrFactory.GetInstance().BringToFront((int)GUIFrameID.eCountDown, true);

                dFrame.SetTime(second);
            }
            else
            {
                dFrame.SetTime(second);
                dFrame.ReFresh();
            }
        }

        public static void DeactiveCountDownFrame()
        {
            GUIFrame f = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCountDown);
            // Deactivates only when the frame is open, so calling it twice is harmless.
            if (f.IsActive())
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eCountDown, true);
            }
        }
        #endregion

        /// <summary> 设置卡牌内框、外框、背景框的颜色 </summary>
        public static void SetCardColorByGrade(GameObject root, int quality)
        {
            // Colours three parts of the card, frame, inner lower panel and title underlay, each
            // by asking Formula_cs.GetCardColorByQuality for that part key. All three paths must
            // exist under root.
            UISprite spriteTemp = root.transform.Find("Card/Card/frame").gameObject.GetComponent<UISprite>();
            spriteTemp.color = Formula_cs.GetCardColorByQuality(quality, "frame");

            spriteTemp = root.transform.Find("Card/Card/in_down").gameObject.GetComponent<UISprite>();
            spriteTemp.color = Formula_cs.GetCardColorByQuality(quality, "in_down");

            spriteTemp = root.transform.Find("Card/title/under").gameObject.GetComponent<UISprite>();
            spriteTemp.color = Formula_cs.GetCardColorByQuality(quality, "under");
        }

        public static void SetCardColorByGradeFriends(GameObject root, int quality)
        {
            // The friends layout only colours the title underlay, which sits under "left" in that
            // prefab.
            UISprite spriteTemp = root.transform.Find("left/Card/title/under").gameObject.GetComponent<UISprite>();
            spriteTemp.color = Formula_cs.GetCardColorByQuality(quality, "under");
        }

        /// <summary> 根据品质给卡牌添加亮度特效 </summary>
        public static void MakeEffectByQuality(GameObject root, ref GameObject effect, int quality)
        {
            // The previous effect passed by ref is destroyed first, so repeated calls leave one
            // effect on the card. Unity's Destroy takes effect at the end of the frame.
            if (null != effect)
            {
                GameObject.Destroy(effect);
            }

            string effectPath = string.Empty;

            // Qualities 1 to 4 select the white, green, blue and purple effect prefabs.
            if (1 == quality)
            {
                effectPath = "Effect/effect_white.prefab";
            }
            else if (2 == quality)
            {
                effectPath = "Effect/effect_green.prefab";
            }
            else if (3 == quality)
            {
                effectPath = "Effect/effect_blue.prefab";
            }
            else if (4 == quality)
            {
                effectPath = "Effect/effect_purple.prefab";
            }

            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(effectPath, true);
            effect = GameObject.Instantiate(assetRef.Asset) as GameObject;
            // The new instance is parented under effect_quality, centred with unit scale, and
            // written back through the ref parameter so the next call can destroy it.
            effect.transform.parent = root.transform.Find("effect_quality");
            effect.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            effect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        /// <summary> 根据品质给卡牌添加亮度特效 </summary>
        public static void MakeFriendsEffectByQuality(GameObject root, ref GameObject effect, int quality)
        {
            // Same as MakeEffectByQuality except that the effect is placed under
            // "left/effect_quality", the friends card layout.
            if (null != effect)
            {
                GameObject.Destroy(effect);
            }

            string effectPath = string.Empty;

            if (1 == quality)
            {
                effectPath = "Effect/effect_white.prefab";
            }
            else if (2 == quality)
            {
                effectPath = "Effect/effect_green.prefab";
            }
            else if (3 == quality)
            {
                effectPath = "Effect/effect_blue.prefab";
            }
            else if (4 == quality)
            {
                effectPath = "Effect/effect_purple.prefab";
            }

            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(effectPath, true);
            effect = GameObject.Instantiate(assetRef.Asset) as GameObject;
            effect.transform.parent = root.transform.Find("left/effect_quality");
            effect.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            effect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        public static void MakeCard(RoleData rd, Transform itemGo, int formIndex = -1)
        {
            card_list_data cardlistdata = null;
            // Formula_cs.ReFreshRoleDataWithEquip fills cardlistdata with equipment taken into
            // account for the given form index, with -1 as the default. That data then feeds the
            // combat power shown below.
            Formula_cs.ReFreshRoleDataWithEquip(rd, ref cardlistdata, formIndex);

            /// card name
            itemGo.transform.FindChild("title/army_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(rd.roleHeroInfo.role_name);

            /// card quality
            EquipUnderHandler colorMono = itemGo.GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler;
            if (null != colorMono)
            {
                // The frame state here is driven by the hero's soldiers_career field, not by card
                // quality as in InitBtn.
                colorMono.SetState(rd.roleHeroInfo.soldiers_career);
            }

            /// card suits
            int suits = rd.cardInfoData.suits;
            itemGo.transform.FindChild("suitnum/suit_icon_Up").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(suits);

            /// card number
            itemGo.transform.FindChild("suitnum/level_Num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(rd.cardInfoData.number);

            /// card icon name
            itemGo.transform.FindChild("Card/Portrait").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/Potrait/" + rd.roleHeroInfo.icon_name + "_L";

            /// card fight force
            int fighttmp = Formula_cs.GetCombatPower(cardlistdata, rd);
            itemGo.transform.FindChild("title/fight_text").gameObject.GetComponent<UILabel>().text = fighttmp.ToString();

            /// card level
            itemGo.transform.FindChild("title/level_Num").gameObject.GetComponent<UILabel>().text = rd.cardListData.level.ToString();

            // A non-zero used_by shows the selection mask and a status text from
            // Formula_cs.GetCardUsedByText. Zero hides the mask and clears the text.
            if (rd.cardListData.used_by != 0)//show selected background
            {
                itemGo.transform.FindChild("title/SelectMask").gameObject.SetActiveRecursively(true);
                itemGo.transform.FindChild("title/status").gameObject.GetComponent<UILabel>().text = Formula_cs.GetCardUsedByText(rd.cardListData.used_by);
            }
            else//not show selected background
            {
                itemGo.transform.FindChild("title/SelectMask").gameObject.SetActiveRecursively(false);
                itemGo.transform.FindChild("title/status").gameObject.GetComponent<UILabel>().text = string.Empty;
            }


            string strSelectIcon1 = string.Empty;
            string strSelectIcon2 = string.Empty;

            if (suits == 1)
            {
                strSelectIcon1 = "icon_sheld1";
                strSelectIcon2 = "dimond_gray";
            }
            else if (suits == 2)
            {
                strSelectIcon1 = "icon_arrow1";
                strSelectIcon2 = "club_gray";
            }
            else if (suits == 3)
            {
                strSelectIcon1 = "icom_magic1";
                strSelectIcon2 = "heart_gray";
            }
            else if (suits == 4)
            {
                strSelectIcon1 = "icon_sword1";
                strSelectIcon2 = "spade_gray";
            }

            //card level
            int level = rd.cardListData.star;

            //card garde
            string strTmp = string.Empty;
            // Hides stars from the top down: star value 3 runs i over 0 and 1, hiding star5 and
            // star4. Missing star nodes are skipped, unlike in ShowCardStart.
            for (int i = 0; i < 5 - level; i++)
            {
                strTmp = (5 - i).ToString();

                Transform starFather = itemGo.transform.FindChild("Card/star" + strTmp);
                if (null != starFather)
                {
                    starFather.gameObject.SetActiveRecursively(false);
                }
            }

            /// 卡牌选中状态
            itemGo.transform.FindChild("SelectMask").gameObject.SetActiveRecursively(false);
        }

        #region  Button
        public static void EnableButtonGo(bool enable, GameObject root, string path)
        {
            if (null == root)
            {
                return;
            }

            // A null root returns silently, but a missing path fails an assert before returning.
            Transform aTrans = root.transform.FindChild(path);
            if (null == aTrans)
            {
                Logger.Assert(false, " EnableBtnGo is Null! ");
                return;
            }

            EnableButtonGo(enable, aTrans.gameObject);
        }

        public static void EnableButtonGo(bool enable, GameObject btnGo)
        {
            if (null == btnGo)
            {
                return;
            }

            // Each part is optional: the collider and UIButton are toggled when present. The first
            // UISprite found on the object or its children is tinted white when enabled and grey
            // when disabled.
            BoxCollider collid = btnGo.GetComponent(typeof(BoxCollider)) as BoxCollider;
            if (null != collid)
            {
                collid.enabled = enable;
            }

            UIButton aButton = btnGo.GetComponent(typeof(UIButton)) as UIButton;
            if (null != aButton)
            {
                aButton.isEnabled = enable;
            }

            UISprite btnSprite = btnGo.GetComponentInChildren(typeof(UISprite)) as UISprite;
            if (null != btnSprite)
            {
                Color btnSpriteColor = enable ? Color.white : Color.gray;
                btnSprite.color = btnSpriteColor;
            }
        }
        #endregion
        public static void MakeASquareCard(RoleData rd, GameObject itemGo)
        {
            // Null role data or a null object fails an assert and leaves the card untouched.
            if (null == rd)
            {
                Logger.Assert(false, "MakeASquareCard rd is null!!!");
                return;
            }
            if (null == itemGo)
            {
                Logger.Assert(false, "MakeASquareCard cardGo is null!!!");
                return;
            }

            //suits
            int suits = rd.cardInfoData.suits;
            itemGo.transform.FindChild("suit").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(suits);

            //label with number
            itemGo.transform.FindChild("suit_num").gameObject.GetComponent<UILabel>().text = rd.cardInfoData.number.ToString();

            // the role's icon
            itemGo.transform.FindChild("Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/Potrait/" + rd.roleHeroInfo.icon_name + "_L";

            //role's level
            itemGo.transform.FindChild("LV_num").gameObject.GetComponent<UILabel>().text = rd.cardListData.level.ToString();

            // card's quality
            CardUnderColorMono colorMono =
                itemGo.transform.FindChild("under").gameObject.GetComponent(typeof(CardUnderColorMono)) as CardUnderColorMono;
            colorMono.SetUnderColor(rd.cardListData.quality, 1);

            //card's level
            int grade = rd.cardListData.star;
            // Stars are looked up directly under itemGo, so star1 to star5 must be its direct
            // children.
            ShowCardStart(itemGo, grade);
        }

        public static void ShowCardStart(GameObject starRoot, int grade)
        {
            string strTemp = string.Empty;
            // Hides star nodes above grade: grade 2 hides star5, star4 and star3, and grade 5 or
            // more hides none. The lookups have no null check, so each star node from grade+1 up
            // to star5 must exist.
            for (int i = 0; i < (5 - grade); i++)
            {
                strTemp = (5 - i).ToString();
                starRoot.transform.FindChild("star" + strTemp).gameObject.SetActiveRecursively(false);
            }
        }

        public static void ShowApplyFriendMessage(playerFriend data, int curFrameId, bool keepCurFrame, MessageBox.OnClickMsgBtnCB okCb, MessageBox.OnClickMsgBtnCB noCb)
        {
            // Unless keepCurFrame is set, the current frame's root is hidden before the dialog
            // opens; it is not shown again here, so the callbacks decide what comes back.
            if (!keepCurFrame)
            {
                GameObject curGo = GUIFrameMgrFactory.GetInstance().GetFrame(curFrameId).GetRoot();
                if (null != curGo)
                {
                    curGo.SetActiveRecursively(false);
                }
            }

            // Text 50035 is formatted with the requester's name, and the Ok and Cancel callbacks
            // are passed straight to the message box.
            MessageBox.Show(MLangMgr.Inst().GetTextById(50035, new string[] { data. player_name })
                , EMsgBoxType.eOkAndCancelBtn
                , okCb
                , noCb);
        }

        #region tab
        public static void TabSelected(GameObject tabGo, bool isSelected)
        {
            TabSelectedMono tsm = tabGo.GetComponent(typeof(TabSelectedMono)) as TabSelectedMono;
            if (null != tsm)
            {
                // The first argument given to Selected is the negation of isSelected, with true
                // and false as the other two. Tabs without a TabSelectedMono are left unchanged.
                tsm.Selected(!isSelected, true, false);
            }
        }

        public static Component GetComponentX(GameObject aRoot, string path, Type aType)
        {
            if (null == aRoot)
            {
                Logger.Assert(false, "GetComponentX root is Null!");
                return null;
            }

            // A null root or a missing path fails an assert and returns null. Otherwise the result
            // is the child's component, which may itself be null.
            Transform aTran = aRoot.transform.FindChild(path);
            if (null == aTran)
            {
                Logger.Assert(false, "GetComponentX Transform is Null!");
                return null;
            }

            return aTran.GetComponent(aType);
        }
        #endregion

        public static void AddCards(Dictionary<int, RoleData> cardDatasDic)
        {
            // Pads the dictionary up to five entries with placeholder roles that carry only card
            // info. A dictionary with five or more entries is left as is.
            if (cardDatasDic.Count == 5)
            {
                return;
            }

            int cardsLen = cardDatasDic.Count;
            // New keys continue from the current count: with two cards, keys 3, 4 and 5 are added,
            // taking numbers -11, -9, -7 and suits 4, 4, 3 from the first three table rows.
            // Existing keys must be 1 to Count, or Add throws on a duplicate key.
            for (int i = 1; i <= 5 - cardsLen; i++)
            {
                RoleData roleData = new RoleData();
                card_info_data cardInfoData = new card_info_data();
                cardInfoData.number = add_cards_num[i - 1];
                cardInfoData.suits = add_cards_suit[i - 1];
                roleData.cardInfoData = cardInfoData;
                cardDatasDic.Add(i + cardsLen, roleData);
            }
        }

        /// <summary>
        /// Parallel tables: entry i of each gives the number and suit of the i-th padding card.
        /// </summary>
        private static int[] add_cards_num = new int[] { -11, -9, -7, -5, -3 };
        private static int[] add_cards_suit = new int[] { 4, 4, 3, 2, 1 };

        public static string GetLang(int langId)
        {
            return MLangMgr.Inst().GetText(langId);
        }

        #region cent
        /// <summary> 注册玩家升级事件 </summary>
        public static void RegisterLeveUp()
        {
            // Subscribes PlayerLvUp to the player level-up event. UnregisterLevelUp removes the
            // same static method, so both must refer to PlayerLvUp.
            IEventFactory.GetInstance().RegisterEvent((int)Welvavex.Logic.Util.EEventID.ePlayerLevelUp, PlayerLvUp);
        }

        public static void UnregisterLevelUp()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)Welvavex.Logic.Util.EEventID.ePlayerLevelUp, PlayerLvUp);
        }

        public static void PlayerLvUp(EventDataBase data)
        {
            // Gains are derived from the gap between the server level and the cached current
            // level: level 12 with cur_level 10 gives 2, and the frame then shows 10 to 12.
            int levelUps = LocalUserData.GetInstance().userListData.level - LocalUserData.GetInstance().cur_level;

            // Nothing is shown unless hasLevelUp is set. This method does not clear that flag or
            // update cur_level.
            if (LocalUserData.GetInstance().hasLevelUp)
            {
                PlayerLevelUpFrame aFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePlayerLevelUpFrame) as PlayerLevelUpFrame;
                if (null != aFrame)
                {
                    aFrame.back = false;
                    aFrame.curUserLv = LocalUserData.GetInstance().cur_level;
                    aFrame.nextUserLv = LocalUserData.GetInstance().cur_level + levelUps;
                    GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePlayerLevelUpFrame, true);
                }
            }
        }
        #endregion

        public static void InitEquipControlFrame(GameObject rootGo)
        {
        }

        /// <summary> 设置物体的父节点 </summary>
        public static void AddParent(GameObject itemGo, Transform parentTran)
        {
            if (null == itemGo)
            {
                return;
            }
            // The local scale is saved and restored because Unity's parent setter keeps the world
            // transform and so changes the local scale. The object is then centred on its new
            // parent; a null parent moves it to the scene root.
            Vector3 scaleVec3 = itemGo.transform.localScale;
            itemGo.transform.parent = parentTran;
            itemGo.transform.localScale = scaleVec3;
            itemGo.transform.localPosition = Vector3.zero;

        }

        public static void ReleaseAssetRef(ref AssetRef aRef)
        {
            // Releases the asset and nulls the caller's reference through ref, so a second call
            // does nothing.
            if (null != aRef)
            {
                aRef.Release();
                aRef = null;
            }
        }

        /// <summary> 释放GameObject </summary>
        public static void ReleaseGameObject(ref GameObject aGo)
        {
            // DestroyImmediate removes the object at once, unlike the deferred Destroy used for
            // effects, and the caller's variable is nulled through ref.
            if (null != aGo)
            {
                GameObject.DestroyImmediate(aGo);
                aGo = null;
            }
        }

    }
}
