public enum CameraAnimType
{
    eNone = 0,
    eSkill,
    eCommon,
}

/// <summary>
/// CurCardRecord.cs - mState
/// 
/// </summary>
public enum ECardActiveState
{
    /// <summary>
    /// Values start at 1, so zero is not a valid state.
    /// </summary>
    eFight = 1,
    eBlood,
}
