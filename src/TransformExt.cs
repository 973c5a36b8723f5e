/*
 * Scales this transform to originScale times offsetScale, component by component, in edit mode as
 * well as in play mode. Init records the current localScale as the base on Start and OnEnable.
 * Update applies the product only while offsetScale differs from the value recorded at Init.
 */
using UnityEngine;

// 过场动画的时候用来优化过场动画
[ExecuteInEditMode]
public class TransformExt : MonoBehaviour
{
  public Vector3 offsetScale = Vector3.one;             // 在Inspector编辑初始化
  public Vector3 originScale = Vector3.one;             // 初始化的先后顺序没有严格要求

  private Vector3 lastOffsetScale = Vector3.one;

	// Use this for initialization
	void Start () 
  {
    Init();
	}

  void OnEnable()
  {
    Init();
  }
	
  public void Init()
  {
    originScale = transform.localScale;
    lastOffsetScale = offsetScale;
  }

	// Update is called once per frame
	void Update () 
  {
    // lastOffsetScale is not updated here, so after a change the scale is rewritten every frame
    // until Init runs again. An origin of (2,2,2) and an offset of (1.5,1,1) give (3,2,2).
    if (offsetScale == lastOffsetScale)
    {
      return;
    }

    // 修改transform的scale
    tempScale.x = originScale.x * offsetScale.x;
    tempScale.y = originScale.y * offsetScale.y;
    tempScale.z = originScale.z * offsetScale.z;
    transform.localScale = tempScale;
	}

  private Vector3 tempScale = Vector3.zero;
}
