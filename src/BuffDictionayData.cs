/*
 * Buff kinds bounded by eNone and eMax, plus an interface that maps each kind to a float.
 */
using System.Collections.Generic;
using UnityEngine;

// Buff ID
public enum EBufferType
{
    eNone = 0,
    ePhAtk,
    ePhDef,
    eMgAtk,
    eMgDef,
    eMax
}

public interface BuffDictionayData {

    Dictionary<EBufferType, float> GetBuffDicData();
}
