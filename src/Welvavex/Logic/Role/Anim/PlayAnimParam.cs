/*
 * Groups a play mode, an animation name and two numbers defaulting to 1 into one request.
 */
namespace Welvavex.Logic.Role.Anim
{
	public class PlayAnimParam
	{
		public EPlayMode mode;
		public string animName;
		public float animFpsRatio = 1;
		public float LongRandAttackTime = 1;
	}
}
