/*
 * Sets every GameObject in objects, with its children, to the requested active state, and skips
 * those whose own flag already matches.
 */
using UnityEngine;

// 统一控制 objects 列表中的焦点物体的开关
public class ToggleGo : MonoBehaviour 
{
  // 注意： InteractUI 点击是场景初始物体开始接收输入，所以所有的 active 初始状态必须都是开的
  public System.Collections.Generic.List<GameObject> objects = new System.Collections.Generic.List<GameObject>();

	void Start ()
  {
  }

  public void Toggle(bool enable)
  {
    for (int i = 0, icount = objects.Count; i != icount; ++i)
    {
      if (objects[i].active == enable)
      {
        continue;
      }

      objects[i].SetActiveRecursively(enable);
    }
  }
}
