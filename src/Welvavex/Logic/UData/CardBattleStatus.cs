/*
 * Wraps a glory form update, either taken as given or built fresh from hero hp, army count and
 * army hp.
 */
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UData
{
    public class CardBattleStatus
    {
        public gloryFormUpdate gForm;
        public CardBattleStatus(gloryFormUpdate aForm)
        {
            gForm = aForm;
        }
        /// <summary>
        /// The parameter order is hero hp, army count, army hp, which differs from
        /// GroupBattleStatus, where army hp comes before army count.
        /// </summary>
        public CardBattleStatus(int heroHp, int amNum, int amHp)
        {
            gForm = new gloryFormUpdate();
            gForm.am_hp = amHp;
            gForm.hero_hp = heroHp;
            gForm.am_num = amNum;
        }
    }
}
