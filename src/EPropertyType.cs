using UnityEngine;

public enum EShowNumType
{
    eCommon = 0,
    eSkill,
    eLegion = 2,
}

public enum ECalculateType
{
    /// <summary>
    /// eNone is zero, so an unset type is neither parabola nor line.
    /// </summary>
    eNone = 0,
    eParabola,          //抛物线
    eStraightLine,      //直线 
};

public enum ETeamFormType
{
    eNone = 0,
    eMove,
    eAttack,
    eIdle,
}

public enum EEffectEventID
{
    eShakeCamera = 0,                                   // EffectCamera.cs
    ePlaySound,                                         // AnimSoundInfo.cs
    ePlaySceneEffect,                                   // SceneEffect.cs
    eTimeSpeed,                                         // EffectTimeScale.cs
    /// <summary>
    /// eMax follows the last event and counts them; add new events before it.
    /// </summary>
    eMax
}

#if EXTRA_COPY // the build keeps the copy in ChangePropertyMono.cs, whose eRoleData the callers use
public enum EPropertyType
{
    eCard = 0,
    eEquip,
    eManual,    
}
#endif
