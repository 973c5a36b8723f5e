/*
 * Pairs a tower formation record with five integer totals, hp_All through mg_def_All.
 */
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UData
{
    public class TowerInfo
    {
        public towerFormInfo towerform;
        public int hp_All, ph_atk_All, mg_atk_All, ph_def_All, mg_def_All;
    }
}
