/*
 * Wraps one row of the enemy table.
 */
using static Welvavex.Base.Db.enemy_list;

namespace Welvavex.Logic.UData
{
    public class EnemyData
    {
        public enemy_list_data enemy_data;


    }
}
