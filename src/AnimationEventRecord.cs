using UnityEngine;

// 动作名字对应后缀
public enum EAnimNameType
{
    eLeft = 0,
    eRight,
    none = 2,
}

// 动作名字对应播放事件
#if EXTRA_COPY // the build keeps the copy in AnimEventMgr.cs, beside AnimEventItem that uses it
public enum EAnimEventID
{
    /// <summary>
    /// Values count up from zero in order; inserting one shifts the rest.
    /// </summary>
    ePlayAnim = 0,
    ePlayEffect,
    eDestroyRole,
    eLoadPrefab,
}
#endif
