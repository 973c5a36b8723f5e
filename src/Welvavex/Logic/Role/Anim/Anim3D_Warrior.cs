/*
 * Hero warrior animation controller that keeps all of Anim3D's behaviour unchanged.
 */
using Welvavex.Logic.Role.CoDef;
using UnityEngine;
using Welvavex.Logic.Player;
namespace Welvavex.Logic.Role.Anim
{

    public class Anim3D_Warrior : Anim3D
    {
        public Anim3D_Warrior()
            : base()
        {

        }
    }

}
