/*
 * Declares a logic module's lifecycle: Start, Update, Shutdown, ReStart and an application-pause
 * notification.
 */
using UnityEngine;

namespace Welvavex.Logic
{
	public interface ILogic
	{
		void Start();
		void Update();		//!< 逻辑更新
		void Shutdown();
		void ReStart();
		void OnApplicationPause(bool pause);
	}
}
