/*
 * Shows a card skill's details from a PressSkill set in para before activation: the name, the
 * icon, the current description with its lit stars, and the next star's description with one more
 * lit star. A null para leaves the loaded prefab as it is. Each description passes through
 * MLangMgr twice, first with extend data and then with the current skillData. The prefab loads
 * asynchronously, and OnLoadFinished makes it the root.
 */
using System;

using Welvavex.Logic.UI.MonoHandler;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Logic.UData;
using Welvavex.Base.Db;
using static Welvavex.Base.Db.skill_active_info;
using Welvavex.Base.MLan;


namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// dailog box
    /// </summary>
    public class PopUpSkillFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Must be a PressSkill when not null, because Show casts it directly.
        /// </summary>
        public MonoHandler.PressParaBase para;

        /// <summary>
        /// constructor of PopUpSkillFrame
        /// </summary>
        /// <param name="id"></param>
        public PopUpSkillFrame(int id):base(id)
        {

        }
        /// <summary>
        /// override UIFrame OnRelease
        /// </summary>
        public override void OnRelease()
        {
            base.OnRelease();
        }

        /// <summary>
        /// refresh show
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            Show();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
        }
        /// <summary>
        /// show skill
        /// </summary>
        public void Show()
        {
            if (para != null)
            {
                // Cast without a type check; any other PressParaBase subtype throws here.
                PressSkill skillData = (PressSkill)para;
                //name
                GetRoot().transform.Find("Skill/name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(skillData.skill.skill_name);

                //icon
                UnityEngine.Transform tranIcon = GetRoot().transform.FindChild("Skill/Skill_Icon");
                UITextureWrap iconTexture = tranIcon.GetComponent(typeof(UITextureWrap)) as UITextureWrap;
                iconTexture.textureFileName = "UI/Textures/SkillIcon/" + skillData.skill.skill_icon;

                GetRoot().transform.Find("Skill/skill_text").gameObject.GetComponent<UILabel>().text = string.Empty;

                //lightup star
                for (int i = 1; i <= skillData.rd.cardListData.star; ++i)
                {
                    // Enables Skill_Now stars from 1 up to the card's star count; a card with 3
                    // stars lights star1 to star3.
                    GetRoot().transform.Find("Skill_Now/star" + i.ToString()).gameObject.GetComponent<UISprite>().enabled = true;
                }

                //text messages
                string text_formula = MLangMgr.Inst().GetTextById(skillData.skill.skill_description, skillData.extend);
                // The first lookup returns a template built from the description id and extend,
                // and the second fills it with extend.skillData.
                GetRoot().transform.Find("Skill_Now/skill_txt").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(text_formula, skillData.extend.skillData);


                //if star can seen
                //if card is full need unlight
                if (skillData.rd.cardListData.star + 1 <= 5)
                {
                    // Five stars is the cap. At star 4, the next panel lights star1 to star5 and
                    // shows the next level's text. At star 5, 6 exceeds the cap and the branch
                    // below runs.
                    for (int i = 1; i <= skillData.rd.cardListData.star + 1; ++i)
                    {
                        GetRoot().transform.Find("Skill_Next/star" + i.ToString()).gameObject.GetComponent<UISprite>().enabled = true;
                    }
                    // Extend data for the next star comes from Formula_cs, using the card and the
                    // skill.
                    skill_active_info_data_Extend curExtendNext = Formula_cs.GetSkillActiveInfoData_ExtendNext(skillData.rd, skillData.skill);
                    text_formula = MLangMgr.Inst().GetTextById(skillData.skill.skill_description, curExtendNext);
                    GetRoot().transform.Find("Skill_Next/skill_txt").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(text_formula, skillData.extend.skillData);
                }
                else//no next star
                {
                    // With no next star, both texts in the next panel are blanked.
                    GetRoot().transform.Find("Skill_Next/next_label").gameObject.GetComponent<UILabel>().text = string.Empty;
                    GetRoot().transform.Find("Skill_Next/skill_txt").gameObject.GetComponent<UILabel>().text = string.Empty;
                }
            }
        }

        void OnClose(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
           
        }

        public override void OnLoadAsset()
        {//load prefab
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/SkillControl.prefab", this, "OnLoadFinished", true);
        }
        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            UnityEngine.GameObject root = UnityEngine.GameObject.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            SetRoot(root);
        }
    }
}
