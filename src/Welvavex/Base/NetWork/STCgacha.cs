/*
 * Parses a draw result. Which fields arrive depends on the reply, so each one is guarded by
 * ContainsKey, and absent ones stay null or 0. The fields are items, meta, a card with its extra
 * soul count, the card-to-soul flag, an army member, a rune and a new-card flag. Callers must
 * check the field they expect rather than assume all are set.
 */
using System;
using SimpleJson;
using System.Collections.Generic;
using Welvavex.Base.Util;

namespace Welvavex.Base.NetWork
{
	public class STCgacha:STCObject
	{

		/// <summary>
		/// Filled by appending each element of the items array through itemInfo.Parse; empty when
		/// the key is absent.
		/// </summary>
		private List<itemInfo> items = new List<itemInfo>();

		
		private playerMeta meta;


		private playerCard card;//如果抽到的是角色返回该字段
		private int soulNumber;//如果抽取是角色时角色系数大于等于100时为图鉴获得附加碎片
		
		private int isCard2Soul;//是否转为角色碎片
		private playerArmyCard army;//军团成员
		
		private playerRune rune;//符文回收一定返回
		/// <summary>
		/// Raw integer from the reply, 0 when absent; no meaning is applied to it here.
		/// </summary>
		private int isNewCard;
		
		public STCgacha ()
		{
		}
		
		public override ErrorCode Parse (JsonObject jo)
		{
			try {
				code = (ErrorCode)Convert.ToInt32 (jo ["code"]);
				// Fields are read in a fixed order inside one try block. A failure, for example in
				// the rune object, leaves isNewCard unread while earlier fields stay set, and OK
				// is still returned.
				if (code == ErrorCode.OK) {
					if (jo.ContainsKey("items")) {
						List<object> ls = jo ["items"] as List<object>;
						foreach (JsonObject j in ls) {
							items.Add (itemInfo.Parse (j));
						}
					}
					if (jo.ContainsKey ("meta")) {
						JsonObject m = jo ["meta"] as JsonObject;
						this.meta = playerMeta.Parse (m);
					}
					if (jo.ContainsKey ("card")) {
						JsonObject c = jo ["card"] as JsonObject;
						card = playerCard.Parse (c);
					}
					if (jo.ContainsKey ("soulNumber")) {
						this.soulNumber = Convert.ToInt32 (jo ["soulNumber"]);
					}
					if (jo.ContainsKey ("isCard2Soul")) {
						this.isCard2Soul = Convert.ToInt32 (jo ["isCard2Soul"]);
					}
					if (jo.ContainsKey ("army")) {
						JsonObject a = jo ["army"] as JsonObject;
						army = playerArmyCard.Parse (a);
					}
					
					if (jo.ContainsKey ("rune")) {
						JsonObject r = jo ["rune"] as JsonObject;
						rune = playerRune.Parse (r);
					}
					if (jo.ContainsKey ("isNewCard")) {
						isNewCard = Convert.ToInt32 (jo ["isNewCard"]);
					}
				}
			} catch (KeyNotFoundException ex) {
				Logger.LogError ("STC Parse KeyNotFoundException  " + ex.ToString ());
			} catch (Exception ex) {
				Logger.LogError ("STC Parse exception  " + ex.ToString ());
			}
			
			return code;
		}
		
		public List<itemInfo> Items {
			get { return this.items; }
		}
		
		public playerMeta Meta {
			get { return this.meta; }
		}
		
		public playerCard Card {
			get { return this.card; }
		}
		
		public int SoulNumber {
			get { return this.soulNumber; }
		}

		public int IsCard2Soul {
			get { return this.isCard2Soul; }
		}
	
		public playerArmyCard Army {
			get { return this.army; }
		}
		
		public playerRune Rune {
			get { return this.rune; }
		}

		public int IsNewCard {
			get { return this.isNewCard; }
		}
	}
}
