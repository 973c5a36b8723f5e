/* 
    EClampOffsetType.cs - CardManager.cs 
 */
public enum EClampOffsetType
{
    eNone = 0,
    eAwl // 封顶
}

/* 
   EIncreaseState.cs - BuffDictionayData.cs
*/
public enum EIncreaseState
{
    /// <summary>
    /// eRunning is zero, so it is the default, not eNone.
    /// </summary>
    eRunning = 0,
    eWaiting,
    eNone
}
