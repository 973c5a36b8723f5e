/*
 * Shows another player's arena team in a pop-up, reading LocalUserData.rankInfo, which RankFrame
 * stores before opening this frame. OnActive subscribes FormBack to eArenaDetailedClose and calls
 * RefreshTeam. RefreshTeam fills the title, rank, force and head icon, then lays out team cards.
 * ShowArenaHeadportrait builds one SquareCard per member and parents each under Info/Icon1 upward.
 * The cards are tracked in lCards so the next refresh can destroy them. NPC teams read npcForms
 * from entry 1 onward; player teams read cards, with the count taken from pArena.form.
 */
using System.Collections.Generic;
using Welvavex.Base.Db;
using Welvavex.Base.NetWork;
using Welvavex.Base.Res;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	public class TeamDetailedPop : GUIFrameDefaultImpl
	{
		/// <summary>
		/// These are the card instances placed by the latest ShowArenaHeadportrait call.
		/// </summary>
		private List<GameObject> lCards = new List<GameObject>();

		public TeamDetailedPop(int id) : 
			base(id)
		{
		}

		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[GUIFrameEventID.eArenaDetailedClose] += new GUIEventMgr.EventFunction(this.FormBack);
			this.RefreshTeam();
		}

		public override void OnDeactive()
		{
			base.OnDeactive();
			GUIEventMgr.funcs[GUIFrameEventID.eArenaDetailedClose] -= new GUIEventMgr.EventFunction(this.FormBack);
		}

		/// <summary>
		/// This closes eArenaDetailed, the same frame RankFrame opens as a modal.
		/// </summary>
		public void FormBack(GameObject go, Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eArenaDetailed, true);
		}

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ArenaBattleList/ArenaPopupWindow.prefab", this, "OnLoadFinished", true);
		}

		public void OnLoadFinished(string name, AssetRef ass)
		{
			// The root is instantiated at world position (1, 1, 1) rather than the origin.
			GameObject root = UnityEngine.Object.Instantiate(ass.Asset, Vector3.one, Quaternion.identity) as GameObject;
			base.SetRoot(root);
		}

		private Transform GetPath(string path)
		{
			return base.GetRoot().transform.FindChild(path);
		}

		public void RefreshTeam()
		{
			// Every label here reads rankInfo, so SetRankInfo must have run before this frame is
			// activated.
			this.GetPath("Title/lv_num").GetComponent<global::UILabel>().text = LocalUserData.GetInstance().rankInfo.level.ToString();
			this.GetPath("Title/name").GetComponent<global::UILabel>().text = LocalUserData.GetInstance().rankInfo.playerName;
			this.GetPath("Info/Pro1/pro").GetComponent<global::UILabel>().text = LocalUserData.GetInstance().rankInfo.rank;
			this.GetPath("Info/Pro2/pro").GetComponent<global::UILabel>().text = LocalUserData.GetInstance().rankInfo.force;
			// The head icon chain is show_card_id, then the card's hero_id, then the role's
			// icon_name, then a large texture name.
			this.GetPath("Icon").GetComponent<global::UITextureWrap>().textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(UData.Formula_cs.GetRoleInfo(UData.Formula_cs.GetAllCardsInfoById(LocalUserData.GetInstance().rankInfo.show_card_id).hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);
			this.ShowArenaHeadportrait(LocalUserData.GetInstance().rankInfo);
		}

		public void ShowArenaHeadportrait(playerArenaRank pArena)
		{
			// The card prefab is loaded synchronously once per call and instantiated once for each
			// team member.
			AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareCard.prefab", true);
			// The cards of an earlier refresh are destroyed before the new ones fill the slots.
			foreach (GameObject oldCard in this.lCards)
			{
				if (oldCard != null)
				{
					UnityEngine.Object.Destroy(oldCard);
				}
			}
			this.lCards.Clear();
			bool isNpc = false;
			int cardCount = 0;
			if (LocalUserData.GetInstance().rankInfo.npcForms != null && 0 < LocalUserData.GetInstance().rankInfo.npcForms.Count)
			{
				isNpc = true;
				// The first npcForms entry is skipped, as the arena list skips it; the stored list
				// itself is left whole.
				cardCount = LocalUserData.GetInstance().rankInfo.npcForms.Count - 1;
			}
			else
			{
				// The count comes from pArena.form while the card data comes from rankInfo.cards,
				// so cards needs at least form.Count entries. RefreshTeam passes rankInfo itself
				// as pArena.
				cardCount = pArena.form.Count;
			}
			// With four npcForms entries, cardCount is 3, and npcForms[1], [2] and [3] fill Icon1,
			// Icon2 and Icon3.
			for (int i = 0; i < cardCount; i++)
			{
				int quality = 0;
				int grade = 0;
				int star = 0;
				int cardId = 0;
				// Each attribute is taken from npcForms[i + 1] for NPC teams and from cards[i]
				// otherwise.
				quality = ((!isNpc) ? LocalUserData.GetInstance().rankInfo.cards[i].quality : LocalUserData.GetInstance().rankInfo.npcForms[i + 1].quality);
				grade = ((!isNpc) ? LocalUserData.GetInstance().rankInfo.cards[i].grade : LocalUserData.GetInstance().rankInfo.npcForms[i + 1].grade);
				cardId = ((!isNpc) ? LocalUserData.GetInstance().rankInfo.cards[i].card_id : LocalUserData.GetInstance().rankInfo.npcForms[i + 1].card_id);
				star = ((!isNpc) ? LocalUserData.GetInstance().rankInfo.cards[i].star : LocalUserData.GetInstance().rankInfo.npcForms[i + 1].star);
				GameObject gameObject = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
				(gameObject.gameObject.GetComponent(typeof(global::CardAttrAttachPicMono)) as global::CardAttrAttachPicMono).SetInfo(0, star, quality, 0, grade);
				// The card table entry supplies the number, suit and hero used for the labels and
				// icon below.
				all_cards_info.all_cards_info_data allCardsInfoById = UData.Formula_cs.GetAllCardsInfoById(cardId);
				// lCards holds this refresh's cards, which the next refresh destroys.
				this.lCards.Add(gameObject);
				gameObject.transform.FindChild("suit_num").GetComponent<global::UILabel>().text = UData.Formula_cs.ConvertCardNumber(allCardsInfoById.num);
				gameObject.transform.FindChild("suit").GetComponent<global::UISprite>().spriteName = CardUtils.ConvertSuits4id(allCardsInfoById.suits);
				gameObject.transform.FindChild("Icon").GetComponent<global::UITextureWrap>().textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(UData.Formula_cs.GetRoleInfo(allCardsInfoById.hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);
				// Shows the card's star count on the instance.
				UtilForFrame.ShowCardStart(gameObject, star);
				// Setting the parent keeps the card's world position, so local position and scale
				// are reset to place it at the slot's origin at unit scale.
				gameObject.transform.parent = this.GetPath("Info/Icon" + (i + 1)).transform;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localScale = Vector3.one;
			}
		}
	}
}
