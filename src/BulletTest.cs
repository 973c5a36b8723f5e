using UnityEngine;

//绑定在子弹上  
public class BulletTest : MonoBehaviour 
{
    public GameObject effect;//子弹击中后的爆炸效果  
    /// <summary>
    /// Seconds before the spawned effect is destroyed.
    /// </summary>
    public float effectTime = 5;//爆炸效果持续时间  
    // Use this for initialization  
    void Start () {  
      
    }  
      
    // Update is called once per frame  
    void Update () {  
      
    }  
      
   /// <summary>
   /// Runs on every destroy of the bullet, including scene unload, not only on a hit.
   /// </summary>
   void OnDestroy()  
     {  
         if (null != effect)  
         {  
             // The copy is not parented, so it outlives the bullet until effectTime runs out.
             GameObject ef = Instantiate(effect) as GameObject;  
             ef.transform.position = transform.position;  
             Destroy(ef, effectTime);  
         }  
     }  
}
