/*
 * Declares a socket client contract: connection control, sending CTSObject messages with optional
 * JsonObject callbacks, parsing into STCObject subtypes, and broadcast callbacks registered by
 * route string.
 */
using System;
using SimpleJson;

namespace Welvavex.Base.NetWork {
	public interface ISocketClient {
		void ReconnectServerByHand();

		void ReconnectServer();
		void ConnectServer();
		void DisconnectServer();
		void CheckConnect();
        void SendMsg(CTSObject cts);
        void SendMsg(CTSObject cts, Action<JsonObject> cb);
        void Update();
		void Shutdown();
        T ParseNetMsg<T>(object obj) where T : STCObject;
		void ClearTimeOutMsg();
		bool IsPomeloConnect();
		void RegisterBroadcastEvent(string route, Action<JsonObject> cb);
	}
}
