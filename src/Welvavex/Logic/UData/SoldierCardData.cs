/*
 * Holds a soldier card id and its num count.
 */
namespace Welvavex.Logic.UData
{
    public class SoldierCardData
    {
        public int id;
        public int num;
    }
}
