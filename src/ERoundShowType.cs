/* 
    EBuffParentType.cs - BuffManager.cs 中的mount
 */
public enum EBuffParentType
{
    /// <summary>
    /// eWorld is zero, so it is the default mount.
    /// </summary>
    eWorld = 0,
    eRootEffect, //  SceneEffectRecord.cs - eSceneEffectType - _recRootEffectGo
    eFromCode,
    eNull = eWorld,
}

/* 
   EBufferActionType.cs
*/
public enum EBufferActionType
{
    eNone = 0,
    eShow,
    eHide,
    eMoveToLeft,
    eMoveToRight,
}
