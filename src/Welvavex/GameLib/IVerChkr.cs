/*
 * Declares a version checker that is started with a callback and queried per EVerType for local
 * versions, update URLs and pending updates. It is shut down when finished.
 */
using System;
using Welvavex.Base.Res;

namespace Welvavex.GameLib
{
	/** 需要单个检查的版本类型.
	 *  EVerType.eNone 不用检查.
	 *  EVerType.eCodeVer 代码版本.
	 *  EVerType.eResVer 资源版本.
	 *  EVerType.eDataVer 数据版本.
	 *  EVerType.eAll 以上3类都检查.
	 */
	[Flags]
	public enum EVerType
	{
		eNone = 0x0,
		eCodeVer = 0x1,
		eResVer = 0x2,
		eDataVer = 0x4,
		/// <summary>
		/// eAll is 0x7, the bitwise OR of 0x1, 0x2 and 0x4, so it selects all three version kinds
		/// at once.
		/// </summary>
		eAll = 0x7
	}
}


namespace Welvavex.GameLib
{
	public interface IVerChkr
	{
		void Start(Welvavex.Base.Util.Void_Void chkStartEndCB);
		void EndChk(EVerType type);
		void ShutDown();
		
		bool IsNeedCopyVer();
		bool IsVersNeedUpd(EVerType type);
		string GetLocalVersCode(EVerType type);
		string[] GetVersUpdUrl(EVerType type);
		string GetVerFilePath(EResPathType type, bool withFileName = true);
		string GetFillSize();
		bool HasNewVer();
	}

}
