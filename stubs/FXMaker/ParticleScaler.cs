// Replacement for the ParticleScaler effect helper used with FXMaker effects, written from this game's calls
// (is_alone is the game's own addition): a change of particleScale rescales the effect's object. No particles are drawn.
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
    public float particleScale = 1f;
    public bool alsoScaleGameobject = true;
    /// <summary>Set on an effect that stands alone, outside a scaled parent effect.</summary>
    public bool is_alone;

    float prevScale = 1f;

    void Update() { UpdateNow(); }

    /// <summary>Applies a changed particleScale now.</summary>
    public void UpdateNow()
    {
        if (particleScale == prevScale || prevScale <= 0f) return;
        if (alsoScaleGameobject) transform.localScale *= particleScale / prevScale;
        prevScale = particleScale;
    }
}
