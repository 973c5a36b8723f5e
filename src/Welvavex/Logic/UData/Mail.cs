/*
 * Pairs a player mail record with the got flag.
 */
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UData
{
    public class Mail
    {
        public playerMail mail;
        public bool got;
    }
}
