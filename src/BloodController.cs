/*
 * Pulses the alpha of the UITextureWrap's texture between 0.6 and 0.9, 0.01 per frame: about 30
 * frames up and 30 down. When the alpha falls back below min, it deactivates its GameObject. Start
 * overwrites any min and max set in the inspector.
 */
using UnityEngine;

public class BloodController : MonoBehaviour {

    /// <summary>
    /// True while the alpha is falling, despite the name.
    /// </summary>
    private bool fade_in = false;
    private float fade_step = 0.01f;

    public float max;
    public float min;
    public float current;

    // Use this for initialization
    void Start()
    {
        min = 0.6f;
        max = 0.9f;

        current = min;
    }

    // Update is called once per frame
    void Update()
    {
        if (fade_in)
        {
            current -= fade_step;
            if (current < min)
            {
                // Resetting to false makes a re-enabled object start rising from min again.
                fade_in = false;
                current = min;
                gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            current += fade_step;
            if (current > max)
            {
                fade_in = true;
                current = max;
            }

        }

        // The object must have a UITextureWrap whose uiTexComp is set.
        UITextureWrap textureWrap = gameObject.GetComponent<UITextureWrap>();
        Color color = textureWrap.uiTexComp.color;
        color.a = current;
        textureWrap.uiTexComp.color = color;

    }
}
