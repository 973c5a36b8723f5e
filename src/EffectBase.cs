using UnityEngine;

/// <summary>
/// Base Class for Effect
/// 
/// description :
/// basic for all effect
/// </summary>
public class EffectBase : MonoBehaviour
{    
    public EffectBase()
    {
    
    }   
}
