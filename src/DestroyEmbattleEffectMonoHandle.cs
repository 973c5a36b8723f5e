/*
 * Destroys its own game object once more than one second of scaled frame time has passed.
 */
using Welvavex.Base.Util;
using UnityEngine;
public class DestroyEmbattleEffectMonoHandle : MonoBehaviour
{
    float time = 0f;

    /**
     * 每帧调用 
     */
    void Update()
    {
        time = time + Time.deltaTime;
        if (time > 1)
        {
            Destroy(gameObject);
        }
    }
}
