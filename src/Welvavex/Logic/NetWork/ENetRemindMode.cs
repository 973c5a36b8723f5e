namespace Welvavex.Logic.NetWork
{
	//! 网络请求时用不用转轮
	public enum ENetRemindMode
	{
		/// <summary>
		/// eNormal is 0, the default when unset.
		/// </summary>
		eNormal = 0,
		eLazySilence = 1,		//!< 请求时 如界面没有显示则表现转轮
	}
}
