/*
 * Declares a manager that keeps ErrorCodeCB callbacks per ErrorCode, passes codes through Process,
 * and stores the last ErrorCodeParam for later reads.
 */
using Welvavex.Base.NetWork;

namespace Welvavex.Logic.UData
{
    public delegate void ErrorCodeCB(ErrorCodeParam param);

    public interface IErrorCodeMgr
    {
        void Register(ErrorCode errorCode, ErrorCodeCB cbfunc);
        void Unregister(ErrorCode errorCode, ErrorCodeCB cbfunc);
        Welvavex.Base.NetWork.ErrorCode Process(Welvavex.Base.NetWork.ErrorCode errorCode);
        ErrorCodeParam GetLastErrorCodeParam();
        void SetLastErrorCodeParam(ErrorCodeParam param);
        void ShutDown();

    }
}
