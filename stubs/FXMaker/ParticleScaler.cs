// Replacement for the ParticleScaler effect helper used with FXMaker effects, written from this game's calls
// (is_alone is the game's own addition): a change of particleScale rescales the particle systems under the object.
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
    public float particleScale = 1f;
    public bool alsoScaleGameobject = true;
    /// <summary>Set on an effect that stands alone, outside a scaled parent effect.</summary>
    public bool is_alone;

    float prevScale = 1f;

    void Start() { prevScale = particleScale; }

    void Update() { UpdateNow(); }

    /// <summary>Applies a changed particleScale now: sizes, speeds and (when asked) the object's scale follow it.</summary>
    public void UpdateNow()
    {
        if (particleScale == prevScale || prevScale <= 0f) return;
        float ratio = particleScale / prevScale;
        foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
        {
            ps.startSize *= ratio;
            ps.startSpeed *= ratio;
            ps.gravityModifier *= ratio;
        }
        if (alsoScaleGameobject) transform.localScale *= ratio;
        prevScale = particleScale;
    }
}
