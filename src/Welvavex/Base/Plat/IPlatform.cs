/*
 * Declares the platform layer for login, logout callback registration, payment and product
 * requests, and platform identity; RequestProductCB receives fetched products keyed by string.
 */
using System.Collections.Generic;
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using Welvavex.Base.Util;

namespace Welvavex.Base.Plat {
    public delegate void RequestProductCB(Dictionary<string,Product> prd);
    
    public enum EPlatformResType {
        eCenterIcon = 1,
    }

	public interface IPlatform
	{
		void Start();
		void Shutdown(); 
		void Login(Bool_EventDataBase cb);
		void RegisterLogoutCB(Void_Void cb);
		string GetCodeName();
		/// <summary>
		/// resType is a plain int, so an EPlatformResType value such as eCenterIcon, which is 1,
		/// has to be cast before it is passed.
		/// </summary>
		string GetPlatformResource( int resType );
        void PaymentRequest(EventDataBase requestData, Void_EventDataBase responseCB);
		void RequestProductData(List<Product> products,RequestProductCB responseCB);
		CTSloginAccount GetLoginAccountData();
		string GetPlatformName();
		void SubmitLoginInfo();
		EventDataBase GetBuySendData(int amount, string orderID, int iorderID, string title, int areaId, int goodsid);
        bool Is3rdParty();
	}
}
