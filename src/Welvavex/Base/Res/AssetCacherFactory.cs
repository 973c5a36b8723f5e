/*
 * Hands out a new AssetCacherImpl, typed as IAssetCacher, on every call.
 */
using Welvavex.Base.Res.Imple;

namespace Welvavex.Base.Res
{
	public class AssetCacherFactory
	{
		public static IAssetCacher CreateInstance()
		{
			return new AssetCacherImpl();
		}
	}
}
