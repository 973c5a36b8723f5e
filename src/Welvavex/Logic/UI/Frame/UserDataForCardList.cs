/*
 * Grid cell payload pairing a RoleData with an int page.
 */
using UnityEngine;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    public class UserDataForCardList: GridContentUserData
    {

        public RoleData roleData;
        public int page;

        public UserDataForCardList(){
        }

    }
}
