using Welvavex.Base.Event;

namespace Welvavex.Base.Plat
{
    /// <summary>
    /// Gives the one login/payment platform of the game.
    /// </summary>
    public class PlatformFactory
    {
        private static IPlatform instance = null;

        public static IPlatform GetInstance()
        {
            if (null == instance)
            {
                instance = new Platform_Local();
            }
            return instance;
        }
    }

    /// <summary>
    /// The platform operations HomeFrame asks resources for (GetPlatformResource).
    /// </summary>
    public class PlatformOper
    {
        public enum Oper
        {
            ePlat_UserIcon = 2,
        }
    }

    /// <summary>
    /// A platform's answer to Login: the platform account's token.
    /// </summary>
    public class LoginResponseData : EventDataBase
    {
        private string token;

        public LoginResponseData(string aToken)
            : base((int)Welvavex.Logic.Util.EEventID.ePlatformData)
        {
            token = aToken;
        }

        public string GetToken()
        {
            return token;
        }
    }

    /// <summary>
    /// A platform's answer to PaymentRequest.
    /// </summary>
    public class PaymentResponseData : EventDataBase
    {
        public string orderId;
        public bool paid;

        public PaymentResponseData(string aOrderId, bool aPaid)
            : base((int)Welvavex.Logic.Util.EEventID.ePlatformData)
        {
            orderId = aOrderId;
            paid = aPaid;
        }
    }
}
