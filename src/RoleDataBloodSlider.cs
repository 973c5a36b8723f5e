using UnityEngine;

/// <summary>
/// Two bars on a role's card: the hero's blood and the soldiers' blood, each 0 to 1.
/// </summary>
public class RoleDataBloodSlider : MonoBehaviour
{
    public UISlider heroSlider;
    public UISlider solSlider;

    public void SetHeroBlood(float percent)
    {
        if (null != heroSlider)
        {
            heroSlider.sliderValue = Mathf.Clamp01(percent);
        }
    }

    public void SetSolBlood(float percent)
    {
        if (null != solSlider)
        {
            solSlider.sliderValue = Mathf.Clamp01(percent);
        }
    }
}
