/*
 * Toggles a group of animated panels open or closed through the PlayAnimationTogether on the same
 * GameObject. The open state is kept in a static field, so every instance's Init restores the last
 * state chosen by any instance. OnClick flips the state, reactivates hidden panels, calls
 * toggleCallBack and plays the open or close animation.
 */
using UnityEngine;

[RequireComponent(typeof(PlayAnimationTogether))]
public class UITweenerToggleGroup : MonoBehaviour {
    public delegate void ToggleCB(bool isOpen);
    /// <summary>
    /// Static, so it is shared by every instance; it starts true, so the first Init opens the
    /// group.
    /// </summary>
    private static bool savedOpen = true;
    public ToggleCB toggleCallBack;

    public bool firstIsOpen = true;
    public	bool	curIsOpen							= true;

    private PlayAnimationTogether pAnim;
    void Awake()
    {
        pAnim = GetComponent(typeof(PlayAnimationTogether)) as PlayAnimationTogether;
    } 
    void Start() 
    {
        

    }

    void Update()
    {

    }

    public void Init() 
    {
        //默认展开
        curIsOpen = savedOpen;

        // When Awake found no PlayAnimationTogether, Init only sets curIsOpen.
        if (null == pAnim)
        {
            return;
        }

        if ( !curIsOpen )
        {
            //隐藏的话要把工具栏下面全部关掉
            for (int i = 0; i < pAnim.animComps.Count ;i++ )
            {
                pAnim.animComps[i].gameObject.SetActiveRecursively(curIsOpen);
            }
        }

        // Init passes 10000 as the second argument where OnClick passes 1, for the factor matching
        // the restored state.
        pAnim.SetAnimFactor(curIsOpen ? 0 : 1, 10000);
        pAnim.Play(curIsOpen);
    }

    public void Open()
    {
        if (!curIsOpen)
        {
            // Open only ever opens; calling it on an open group does nothing.
            OnClick();
        }
    }

    void OnClick() 
    {
		curIsOpen						= !curIsOpen;
        savedOpen = curIsOpen;

        for (int i = 0; i < pAnim.animComps.Count; i++)
        {
            if (!pAnim.animComps[i].gameObject.active)
            {
                //如果是隐藏的就先打开，面板都打开了再播放隐藏效果
                pAnim.animComps[i].gameObject.SetActiveRecursively(true);
            }
        }
		
        pAnim.SetAnimFactor(curIsOpen ? 0 : 1, 1);

        if (toggleCallBack != null)
        {
            toggleCallBack(savedOpen);
        }
        if (null != pAnim)
        {
            pAnim.Play(savedOpen);

        }
	}
}
