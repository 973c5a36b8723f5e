/*
 * Holds four integers for an arena result: newRank, newMr, awardNum and mrc.
 */
namespace Welvavex.Logic.UData
{
    public class arenaHighHistory
    {
        public int newRank;
        public int newMr;
        public int awardNum;
        public int mrc;
    }
}
