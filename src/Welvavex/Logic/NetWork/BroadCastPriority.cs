namespace Welvavex.Logic.NetWork
{
	/// <summary>
	/// 跑马灯优先级
	/// </summary>
	public enum BroadCastPriority
	{
		/// <summary>
		/// A smaller number means higher priority. No member is 0, so default(BroadCastPriority) is
		/// not a named value.
		/// </summary>
		Hight  = 1,
		Middle = 2,
		Lower = 3, // 这个服务器上是这样配的，我们走个形式
	}
}
