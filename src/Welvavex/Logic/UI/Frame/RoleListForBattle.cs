/*
 * Card list used to pick roles for battle, built on RoleListFrame. On activation it counts the
 * cards already selected. Each refresh asks the optional needTakeOff callback whether to set
 * isDown. Each card item hides its title mask, labels selected cards as in use and then passes the
 * item to an optional freshListener. Sorting always asks the base class for descending order, and
 * SortRoleDatas compares cards by selection, evolvability, quality, suit and number.
 */
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Base.MLan;
using Welvavex.Logic.Role;
using UnityEngine;
using Welvavex.Logic.UData;
using Welvavex.Base.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class RoleListForBattle : RoleListFrame
    {
        public delegate bool NeedTakeOff();

        /// <summary>
        /// Optional. When unset, isDown is false after every refresh.
        /// </summary>
        public NeedTakeOff needTakeOff;
        public RoleListFrameFreshListener freshListener;

        private string noneCardPrefabPath = "UI/Prefab/Icon/TakeOffCard.prefab";
        public const int FrameID = (int)GUIFrameID.eRoleListForBattle;
        public RoleListForBattle(int id)
            : base(id)
        {
            
        }

        public override void OnActive()
        {
            base.OnActive();
            // A null selected list counts as zero selected cards.
            this.mNumOfSelected = (null == this.selected) ? 0 : this.selected.Count;
        }
        protected override void ReFreshTabContent(Role.CoDef.EQuality filter_quality = Role.CoDef.EQuality.eMax, Role.CoDef.ESuit filter_suit  = Role.CoDef.ESuit.eMax)
        {
            // isDown is decided before the base refresh, so the base sees the new value while it
            // rebuilds the tab.
            if (null != this.needTakeOff && this.needTakeOff())
            {
                this.isDown = true;
            }
            else
            {
                this.isDown = false;
            }
            base.ReFreshTabContent(filter_quality, filter_suit);
        }

        protected override void OnRefreshItemCard(GridContentUserData userData, GameObject itemGo)
        {
            base.OnRefreshItemCard(userData, itemGo);
            Transform tran = null;
            tran = itemGo.transform.FindChild("title/SelectMask");
            if (null != tran)
            {
                tran.gameObject.SetActiveRecursively(false);
            }
            // Only selected cards get the in-use text from GetCardUsedByText(1); unselected items
            // keep whatever text the base set.
            if (userData.selected)
            {
                //显示文字
                tran = itemGo.transform.FindChild("SelectMask/select_text");
                if (null != tran)
                {
                    UILabel uiLabel = tran.GetComponent(typeof(UILabel)) as UILabel;
                    uiLabel.text = UData.Formula_cs.GetCardUsedByText(1);
                }
            }

            if (null != this.freshListener)
            {
                // Runs after the base and local changes, so the listener sees the final item state
                // and can change it further.
                this.freshListener.OnFreshCardListItem(userData, itemGo);
            }
        }

        protected override void GetAllCardAfterSorted(ref System.Collections.Generic.List<Welvavex.Logic.UData.RoleData> actedRole, bool asc)
        {
            // The asc argument is ignored and false is always passed, so the base list comes back
            // in descending order.
            base.GetAllCardAfterSorted(ref actedRole, false);
        }

        //选中的排前边
        protected bool IsRoleDataSelected(RoleData rd)
        {
            if (null == rd || null == rd.cardListData)
            { 
                return false;
            }
            // Linear scan matching on cardListData.id. Null wrappers are skipped, and a null card
            // or card data counts as not selected.
            for (int i = 0, len = this.selected.Count; i < len; i++)
            {
                UserDataForCardList datWrapper = (UserDataForCardList)this.selected[i];
                if (null == datWrapper)
                {
                    continue;
                }
                if (rd.cardListData.id == datWrapper.roleData.cardListData.id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Comparer in List.Sort form, where a negative result puts a before b. Keys are selected,
        /// evolvable, quality, suits and number, each compared higher first and each breaking ties
        /// of the one before; equal on all keys gives 0.
        /// </summary>
        public int SortRoleDatas(RoleData a, RoleData b)
        {
            int IsSelectdA = IsRoleDataSelected(a) ? 1 : 0;
            int IsSelectdB = IsRoleDataSelected(b) ? 1 : 0;
            if (IsSelectdA > IsSelectdB)
            {
                return -1;
            }
            if (IsSelectdA < IsSelectdB)
            {
                return 1;
            }
            int canEvolveA = 0;
            int canEvolveB = 0;
            if (UData.Formula_cs.CardCoundBeEvolved(a))
            {
                canEvolveA = 1;
            }
            if (UData.Formula_cs.CardCoundBeEvolved(b))
            {
                canEvolveB = 1;
            }
            int qualityA = a.cardListData.quality;
            int qualityB = b.cardListData.quality;
            int numberA = a.cardInfoData.number;
            int numberB = b.cardInfoData.number;
            // An ace (1) ranks above a king: 1 becomes 14. So an ace against a 13 of the same suit
            // and quality returns -1 and sorts first.
            if (1 == numberA)
            {
                numberA += 13;
            }
            if (1 == numberB)
            {
                numberB += 13;
            }
            int suitsA = a.cardInfoData.suits;
            int suitsB = b.cardInfoData.suits;

            //排序     
            if (canEvolveA > canEvolveB)
            {
                return -1;
            }
            if (canEvolveA == canEvolveB)
            {
                if (qualityA > qualityB)
                {
                    return -1;
                }
                if (qualityA == qualityB)
                {
                    if (suitsA > suitsB)
                    {
                        return -1;
                    }
                    if (suitsA == suitsB)
                    {
                        if (numberA > numberB)
                        {
                            return -1;
                        }
                        if (numberA == numberB)
                        {
                            return 0;
                        }
                        if (numberA < numberB)
                        {
                            return 1;
                        }
                    }
                    else if (suitsA < suitsB)
                    {
                        return 1;
                    }
                }
                else if (qualityA < qualityB)
                {
                    return 1;
                }
            }
            else if (canEvolveA < canEvolveB)
            {
                return 1;
            }
            return 0;
        }
    }
}
