using UnityEngine;

/// <summary>
/// A flying property text (ChangePropertyMono makes one per changed value): a name label and a
/// value label, then the item's own animation carries it away.
/// </summary>
public class FlyStrItem : MonoBehaviour
{
    public new UILabel name;
    public UILabel value;

    protected FlyStrParam[] strParams;

    public void SetString(FlyStrParam[] fParams)
    {
        strParams = fParams;
        SetLabelText(fParams);
    }

    /// <summary>
    /// fParams[0] holds the name and fParams[1] the value.
    /// </summary>
    public virtual void SetLabelText(FlyStrParam[] fParams)
    {
        name.text = fParams[0].str;
        value.text = fParams[1].str;
    }

    /// <summary>
    /// Plays the item's animation from its start.
    /// </summary>
    public void BeginShow()
    {
        Animation anim = GetComponent(typeof(Animation)) as Animation;
        if (null == anim || null == anim.clip)
        {
            return;
        }
        anim[anim.clip.name].time = 0f;
        anim.Play(anim.clip.name);
    }
}
