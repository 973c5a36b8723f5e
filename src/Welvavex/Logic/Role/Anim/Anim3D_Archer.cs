/*
 * Sets up a straight-flying arrow for a 3D ranged role on Enter: it registers the animation event
 * callback, adds an EffectArrow, instantiates the weapon prefab named by weaponStr and publishes
 * it as throwObj. Nothing is created when weaponStr is empty or "NULL".
 */
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Base.Res;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.Role.Anim
{
	public class Anim3D_Archer : Anim3D_Master
	{
	    public Anim3D_Archer()
	    {
	  
	    }

        public override void InitWeapon()
        {
            base.InitWeapon();
            //设为50，目的使弓箭落地点更真实
            throwObjMinSpeed = 50;
        }

		override protected void Enter()
		{
		    base.Enter ();

			animator.AddAnimEventCB(OnAnimEventCB);
            if (string.IsNullOrEmpty(weaponStr) || weaponStr == "NULL")
            {
                return;
            }
			effect = roleCommonObj.go.gameObject.AddComponent<EffectArrow>();
			effect.SetMoveType(ECalculateType.eStraightLine);
			
			AttackPlayer playerSrc = roleCommonObj.go.gameObject.GetComponentInChildren(typeof(AttackPlayer)) as AttackPlayer;
			// The arrow starts from the weapon source of an AttackPlayer under the role when one
			// is set, and from the role object otherwise.
			effect.srcGo = null == playerSrc ? roleCommonObj.go : playerSrc.weaponSrc == null ? roleCommonObj.go : playerSrc.weaponSrc.gameObject;
			
			effect.srcOffset = Vector3.up;
			effect.desOffset = Vector3.up;

			typeGo = RolePrefabFactory.GetWeaponPrefab_effect(weaponStr);
            Logger.Assert(null != typeGo, "load Role/Prefab/Arrow2D failed!");

			// Only one projectile copy is made here, placed at (0, 1, 0); RemoveOtherComp runs on
			// it before it is made inactive.
			effect.sprite = (Instantiate( typeGo, new Vector3(0, 1, 0), new Quaternion(0, 186, 0, 1) )) as GameObject;

            RemoveOtherComp(effect.sprite);
            
			effect.sprite.SetActiveRecursively(false);
			effect.OnEffectEndEvent = OnArrowEffectEnd;
            if (roleCommonParam != null)
            {
                roleCommonParam.property.throwObj = effect.sprite;
            }
		}
	}
}
