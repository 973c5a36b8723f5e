using UnityEngine;

/// <summary>
/// A buff sign on a legion flag: shown, it plays its own animation from the start; hidden, it
/// stops.
/// </summary>
public class BufferAnim : MonoBehaviour
{
    public void Show(bool isShow)
    {
        NGUITools.SetActive(gameObject, isShow);
        Animation anim = GetComponent(typeof(Animation)) as Animation;
        if (null == anim)
        {
            return;
        }
        if (isShow)
        {
            anim.Rewind();
            anim.Play();
        }
        else
        {
            anim.Stop();
        }
    }
}
