// Stand-in for the third-party login and billing platform (its SDK is not part of the project):
// a plain local platform. It signs nobody in, so the game uses its own accounts, and it answers
// every payment unpaid; billing is not rebuilt.
using System.Collections.Generic;
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using Welvavex.Base.Util;
using Welvavex.Logic.Util;

namespace Welvavex.Base.Plat
{
    public class Platform_Local : IPlatform
    {
        public const string PLATFORM_NAME = "local";

        private Void_Void logoutCB = null;

        /// <summary>
        /// The answer to the last payment request.
        /// </summary>
        public PaymentResponseData lastPayment = null;

        public void Start()
        {
        }

        public void Shutdown()
        {
            logoutCB = null;
        }

        /// <summary>
        /// No platform account: null sends the game on to its own local account.
        /// </summary>
        public void Login(Bool_EventDataBase cb)
        {
            if (null != cb)
            {
                cb(null);
            }
        }

        public void RegisterLogoutCB(Void_Void cb)
        {
            logoutCB = cb;
        }

        public string GetCodeName()
        {
            return PLATFORM_NAME;
        }

        /// <summary>
        /// The platform has no resources (no user icon).
        /// </summary>
        public string GetPlatformResource(int resType)
        {
            return string.Empty;
        }

        /// <summary>
        /// Every payment answers unpaid.
        /// </summary>
        public void PaymentRequest(EventDataBase requestData, Void_EventDataBase responseCB)
        {
            Event_SendUCData buy = requestData as Event_SendUCData;
            lastPayment = new PaymentResponseData(null == buy ? string.Empty : buy.orderId, false);
            Logger.LogMsg("payment not made: billing answers unpaid, order " + lastPayment.orderId);
            if (null != responseCB)
            {
                responseCB(lastPayment);
            }
        }

        /// <summary>
        /// The products as the shop table gives them, keyed by their id.
        /// </summary>
        public void RequestProductData(List<Product> products, RequestProductCB responseCB)
        {
            Dictionary<string, Product> ret = new Dictionary<string, Product>();
            foreach (Product p in products)
            {
                ret[p.data.id.ToString()] = p;
            }
            if (null != responseCB)
            {
                responseCB(ret);
            }
        }

        public CTSloginAccount GetLoginAccountData()
        {
            CTSloginAccount login = new CTSloginAccount();
            login.Platform = Device.getPublishPlatform();
            return login;
        }

        public string GetPlatformName()
        {
            return PLATFORM_NAME;
        }

        public void SubmitLoginInfo()
        {
        }

        public EventDataBase GetBuySendData(int amount, string orderID, int iorderID, string title, int areaId, int goodsid)
        {
            return new Event_SendUCData(orderID, goodsid, amount);
        }

        /// <summary>
        /// Login goes through the game's own accounts.
        /// </summary>
        public bool Is3rdParty()
        {
            return false;
        }
    }
}
