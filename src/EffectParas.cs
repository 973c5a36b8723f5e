using UnityEngine;

/// <summary>
/// What a hero skill's energy stream needs: where it starts, the hero it flies to, the screen
/// point that was touched, the flight and stream times, and the button that started it.
/// </summary>
public class EffectParas
{
    public Vector3 srcPos;
    public GameObject targetGo;
    public Vector2 clickScreenPos;
    public float duration;
    public float streamDuration;
    public EffectEnergySteamMgr.OnSteamSuicide onSteamSuicide;
    public GameObject btnGo = null;

    public EffectParas(Vector3 aSrcPos, GameObject aTargetGo, Vector2 aClickScreenPos, float aDuration, float aStreamDuration, EffectEnergySteamMgr.OnSteamSuicide aOnSteamSuicide = null)
    {
        srcPos = aSrcPos;
        targetGo = aTargetGo;
        clickScreenPos = aClickScreenPos;
        duration = aDuration;
        streamDuration = aStreamDuration;
        onSteamSuicide = aOnSteamSuicide;
    }
}
