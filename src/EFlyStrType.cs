// UIFlyWord.cs
/// <summary>
/// 小字代表单一基础的文字飘，大字代表数字格式飘
/// </summary>
public enum EFlyStrType
{
    eUp = 0,    
    eDown = 1, 
    eAppend = eUp,
    eReduce = eDown,
}

/// <summary> 飘字类型 </summary>
public enum EFlyType
{
    /// <summary>
    /// Each value picks a sprite prefix and a scale in FlyNumSprite; eSCMax only counts.
    /// </summary>
    eSC1 = 0,
    eSC2,
    eSC3,
    eSC4,
    eSC5,
    eSCMax // 数量
}

public enum EMultiLang
{
    eEN = 0,            // 英语
    eJP,                // 日语
    eCN,                // 简体中文
    eTN                 // 繁体中文
}
