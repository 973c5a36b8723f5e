/*
 * Pushes a shop item's name, description, image and button state from inspector fields into its
 * widgets when Fresh is called; the image path is imageRootSrc followed by texName.
 */
using UnityEngine;
using Welvavex.Logic.UI.Frame ;
using Welvavex.Base.Util ;
public class ShopGrocerItemMono : MonoBehaviour {
	
	public UILabel nameLa ;
		public string nameStr;
	
	public UITextureWrap tex;
		public string texName;
		public string imageRootSrc = "UI/Textures/Activity/";
		
	public UILabel describLa ;
		public string desStr;
	
	public GameObject btn;
		public bool getEnable;
	
	public void Fresh()
	{
		UICommonUtil.SetLabelText(nameLa,nameStr);
		UICommonUtil.SetLabelText(describLa,desStr);
		
		UICommonUtil.SetTexWrap(tex,imageRootSrc + texName);
		
		UICommonUtil.EnableBtn(btn,getEnable);
		
	}
}
