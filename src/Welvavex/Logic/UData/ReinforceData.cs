/*
 * Groups the parts of a reinforcement: a friend entry, hero and army role records, and a card
 * record for display.
 */
using static Welvavex.Base.Db.role_info;
using static Welvavex.Base.Db.card_info;
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UData {
	public class ReinforceData {
		public playerFriend pFriend;
		public role_info_data heroInfo;
		public role_info_data armyInfo;
		public Welvavex.Base.Db.card_info.card_info_data showCardInfo;

		public ReinforceData() {
		}
	}
}
