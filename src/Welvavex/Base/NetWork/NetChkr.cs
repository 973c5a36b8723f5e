/*
 * Declares a network checker with an availability test, a send gate, and a message cache removable
 * by object or by route.
 */
using System.Collections.Generic;

namespace Welvavex.Base.NetWork {
	public interface NetChkr {
		void Start();
		void ShutDown();
		void Reset();

		bool IsNetAvailable();
		bool CanSendMsg(object obj, bool cache);
		List<object> GetCachedMsgCpy();
		void ClearCachedMsg();
		void AddCacheMsg(object obj);
		void RemoveCachedMsg(object obj);
		void RemoveCachedMsg(string route);
	}
}
