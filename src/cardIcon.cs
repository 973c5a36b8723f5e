/*
 * Holds references to a card icon's labels, sprites, portrait texture and child objects so that
 * other code can fill them in or toggle them; the class has no behaviour of its own.
 */
using UnityEngine;

public class cardIcon : MonoBehaviour 
{
	public UILabel army_name;	
	public UISprite suit_icon_Up;
	public UILabel suitnum_level_Num;
	public UITextureWrap Portrait;
	public UILabel fight_text;
	public UILabel title_level_Num;
	public GameObject SelectMask;
	public GameObject title_SelectMask;	
	public UILabel status;	
	public UILabel Evolve_text;
	public GameObject RemindRoot;		
	public GameObject ButtonMinus;
	public GameObject ButtonPlus;
	public UILabel select_num;
	public UILabel select_num_x;
	public GameObject card_under;
	public UILabel title_soul_num;	
	public UISprite flag;
	
}
