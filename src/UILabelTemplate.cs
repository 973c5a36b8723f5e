/*
 * Applies a fixed text style to the UILabel on the same GameObject, chosen by the type field. Init
 * looks up type in a switch and sets the label color, an effect style with its distance and color,
 * and a uniform size written into the transform's local scale. Init runs from both Start and
 * OnEnable, so a new type takes effect the next time the component starts or is enabled. Types
 * with no case, such as eNone, eBtn1Dark or eTextDarkBrown, leave the label's current settings
 * unchanged.
 */
using UnityEngine;

/// <summary>
/// Lets Start and OnEnable run in the editor too, so labels show their style without entering play
/// mode.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class UILabelTemplate : MonoBehaviour
{
	#region 样式配置
	//begin
	public enum EType
	{
        /// <summary>
        /// eNone has no case in Init, so a label left at this value keeps whatever color, effect
        /// and scale it already had.
        /// </summary>
        eNone = 0,

        /// <summary>
        /// Button values come in pairs, each Dark value one above its plain one. Init handles only
        /// eBtn2Dark among the Dark values, so eBtn1Dark, eBtn3Dark, eBtn4Dark, eBtn5Dark and
        /// eBtn6Dark change nothing.
        /// </summary>
        eBtn1 = 10,
        eBtn1Dark = 11,
        eBtn2 = 12,
        eBtn2Dark = 13,
		eBtn3 = 14,  
		eBtn3Dark = 15,
		eBtn4 = 16,  
		eBtn4Dark = 17,
        eBtn5 = 18,
        eBtn5Dark = 19,        
        eBtn6 = 20,
        eBtn6Dark = 21,

        /// <summary>
        /// Window titles use a scale of 45, the same value as the eBtn3 and eBtn4 sizes.
        /// </summary>
        eWindowTitle = 30,

        /// <summary>
        /// Text groups start on multiples of ten. In Init the L, M, S and XS suffixes usually map
        /// to the 40, 30, 25 and 20 scale fields, and unsuffixed eTextWhite uses 30.
        /// </summary>
        eTextWhite = 40,   
		eTextWhiteL = 41,    
		eTextWhiteM = 42,    
		eTextWhiteS = 43,

		/// <summary>
		/// Unsuffixed eTextLightYellow uses the 25 scale, the same as eTextLightYellowS.
		/// </summary>
		eTextLightYellow = 50,   
		eTextLightYellowL = 51,    
		eTextLightYellowM = 52,    
		eTextLightYellowS = 53,
        /// <summary>
        /// The Outline variants keep the light-yellow fill and add a dark outline offset by (1,1).
        /// </summary>
        eTextLightYellowOutlineL = 54,
        eTextLightYellowOutlineM = 55,  
        eTextLightYellowOutlineS = 56,
        eTextLightYellowOutlineXS = 57,
	    /// <summary>
	    /// This value uses the yellow text color rather than light yellow, at scale 30 with the
	    /// dark outline.
	    /// </summary>
	    eTextYellowOutline = 58,

        /// <summary>
        /// eTextDarkBrown itself has no case in Init; only the L, M and S variants are styled.
        /// </summary>
        eTextDarkBrown = 60,
        eTextDarkBrownL = 61,
        eTextDarkBrownM = 62,
        eTextDarkBrownS = 63,

        /// <summary>
        /// eTextYellow has no case; only the L, M and S variants set a style.
        /// </summary>
        eTextYellow = 70,
        eTextYellowL = 71,
        eTextYellowM = 72,
        eTextYellowS = 73,       

        /// <summary>
        /// These numbers are not in size order: 80 is L and 81 is XXL. XXL is the only style that
        /// uses the 70 scale.
        /// </summary>
        eTextSuitNumL = 80,
        eTextSuitNumXXL = 81,

        /// <summary>
        /// eTextBrown has no case in Init. Brown and Brown2 use two different dark brown fields.
        /// </summary>
        eTextBrown = 90,
        eTextBrownL = 91,
        eTextBrownM = 92,
        eTextBrownS = 93,
        eTextBrownXS = 94,
        eTextBrown2L = 95,
        eTextBrown2M = 96,
        eTextBrown2S = 97,
        eTextBrown2XS = 98,


        /// <summary>
        /// Light green and light brown have no unsuffixed value; only L, M and S exist.
        /// </summary>
        eTextLightGreenL = 100,
        eTextLightGreenM = 101,
        eTextLightGreenS = 102,
        eTextLightBrownL = 110,
        eTextLightBrownM = 111,
        eTextLightBrownS = 112,

        /// <summary>
        /// Red outline variants draw a light-yellow outline around red text, the reverse of the
        /// light-yellow outline styles.
        /// </summary>
        eTextRedL = 120,
        eTextRedM = 121,
        eTextRedS = 122,
        eTextRedOutlineL = 123,
        eTextRedOutlineM = 124,
        eTextRedOutlineS = 125,
        }


	//颜色

    // 白色
    private Color32 uiColorWhite = new Color32(255, 255, 255, 255);

    //浅黄
    private Color32 uiColorLightYellow = new Color32(246, 227, 180, 255);
    //黄色
    private Color32 uiColorYellow = new Color32(254, 232, 180, 255);

    //黄色2
    private Color32 uiColorTextYellow = new Color32(254, 230, 148, 255);
  
    //用于数字型Label暗红色
    private Color32 uiColorSuitNum = new Color32(60, 20, 10, 255);

    //暗黄色描边    
    private Color32 uiColorYellowOutline = new Color32(55, 9, 4, 255);

    //暗棕色
    private Color32 uiColorBrown = new Color32(74, 26, 9, 255);

    //浅棕色
    private Color32 uiColorLightBrown = new Color32(179, 141, 83, 255);

    //棕色
    private Color32 uiColorBrown2 = new Color32(66, 30, 8, 255);

	//浅绿
    private Color32 uiColorLightGreen = new Color32(118, 232, 110, 255);

    //红
    private Color32 uiColorRed = new Color32(140, 20, 0, 255);

    //暗棕色
    private Color32 uiColorDarkBrown = new Color32(57, 46, 39, 255);

    // 描边透明
    private Color32 uiColorNone = new Color32(0, 0, 0, 255);

    // 字体大小
    // 窗口标题字体大小
    private Vector3 uiFontSizeWindowTitle = new Vector3(45, 45, 1);

    // 大界面的字体
    private Vector3 uiFontSizeTextXXL = new Vector3(70, 70, 1);

    // 稍微大点字体
    private Vector3 uiFontSizeTextL = new Vector3(40, 40, 1);

    // 较大字体
    private Vector3 uiFontSizeTextM = new Vector3(30, 30, 1);

    // 普通字体
    private Vector3 uiFontSizeTextS = new Vector3(25, 25, 1);
	
    // 小字体
    private Vector3 uiFontSizeTextXS = new Vector3(20, 20, 1);

    // 字体2
    private Vector3 uiFontSizeBtn1 = new Vector3(30, 30, 1);

    // 比较大点的字体
    private Vector3 uiFontSizeBtn2 = new Vector3(35, 35, 1);
    // 按钮标题字体大小
    private Vector3 uiFontSizeBtn3 = new Vector3(45, 45, 1);

    // 大按钮标题字体大小
    private Vector3 uiFontSizeBtn4 = new Vector3(45, 45, 1);
    //end
	#endregion

    #region Unity回调

    void Start()
    {       
        // OnEnable also calls Init, and it runs before Start, so a component enabled at load is
        // styled twice with the same values.
        Init();
    }

    void OnEnable()
    {
        Init();
    }
    #endregion

    #region functions

    private void Init()
    {
         // Fetched on every Init because the setters below write through this reference;
         // RequireComponent keeps a UILabel on the object.
         uiLabelComp = GetComponent<UILabel>();

         // Each case sets color, then size, then effect. A type with no case leaves all three as
         // they were.
         switch (type)
         {
             // Title: light yellow at scale 45 with the dark outline.
             case EType.eWindowTitle:
                 {
                    SetFontColor(uiColorLightYellow);
                    SetFontSize(uiFontSizeWindowTitle);
                    SetEffect(UILabel.Effect.Outline, new Vector2(1, 1), uiColorYellowOutline);                    
 
                 }
                 break;
             // eBtn1 and eBtn5 fall through to one style: yellow at scale 30 with the dark
             // outline.
             case EType.eBtn1:
             case EType.eBtn5:
                 {
                     SetFontColor(uiColorYellow);
                     SetFontSize(uiFontSizeBtn1);
                     SetEffect(UILabel.Effect.Outline, new Vector2(1, 1), uiColorYellowOutline);
 
                 }
                 break;             
             // eBtn2 and eBtn6 likewise share one style: yellow at scale 35 with the outline.
             case EType.eBtn2:
             case EType.eBtn6:
                 {
                     SetFontColor(uiColorYellow);
                     SetFontSize(uiFontSizeBtn2);
                     SetEffect(UILabel.Effect.Outline, new Vector2(1, 1), uiColorYellowOutline);
 
                 }
                 break;
             
             // The only Dark button handled: dark brown at 35 with Effect.None. The (1,1) distance
             // and black effect color are still written.
             case EType.eBtn2Dark:
                 {
                     SetFontColor(uiColorDarkBrown);
                     SetFontSize(uiFontSizeBtn2);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
 
                 }
                 break;
             // eBtn3 and eBtn4 look alike, because uiFontSizeBtn3 and uiFontSizeBtn4 both hold 45.
             case EType.eBtn3:
                 {
                     SetFontColor(uiColorYellow);
                     SetFontSize(uiFontSizeBtn3);
                     SetEffect(UILabel.Effect.Outline, new Vector2(1, 1), uiColorYellowOutline);
 
                 }
                 break;
             case EType.eBtn4:
                 {
                     SetFontColor(uiColorYellow);
                     SetFontSize(uiFontSizeBtn4);
                     SetEffect(UILabel.Effect.Outline, new Vector2(1, 1), uiColorYellowOutline);
 
                 }
                 break; 
             // XXL suit numbers use the 70 scale with no effect.
             case EType.eTextSuitNumXXL:
                 {
                     SetFontColor(uiColorSuitNum);
                     SetFontSize(uiFontSizeTextXXL);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
             
                 }
                 break;
             // The L suit number is outlined in its own fill color, so the outline thickens the
             // glyphs instead of contrasting with them.
             case EType.eTextSuitNumL:
                 {
                     SetFontColor(uiColorSuitNum);
                     SetFontSize(uiFontSizeTextL);
                     SetEffect(UILabel.Effect.Outline, new Vector2(1, 1), uiColorSuitNum);
 
                 }
                 break; 
                           
             // Plain eTextWhite uses scale 30, so it matches eTextWhiteM.
             case EType.eTextWhite:
                 {
                     SetFontColor(uiColorWhite);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
 
                 }
                 break;
             // White at the 40 scale with no effect.
             case EType.eTextWhiteL:
                 {
                     SetFontColor(uiColorWhite);
                     SetFontSize(uiFontSizeTextL);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
 
                 }
                 break; 
             case EType.eTextWhiteM:
                 {
                     SetFontColor(uiColorWhite);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
 
                 }
                 break;        
             // White at the 25 scale.
             case EType.eTextWhiteS:
                 {
                     SetFontColor(uiColorWhite);
                     SetFontSize(uiFontSizeTextS);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break; 
             // Unsuffixed light yellow uses scale 25, the same as eTextLightYellowS.
             case EType.eTextLightYellow:
                 {
                     SetFontColor(uiColorLightYellow);
                     SetFontSize(uiFontSizeTextS);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             // Light yellow at 40 with no outline.
             case EType.eTextLightYellowL:
                 {
                     SetFontColor(uiColorLightYellow);
                     SetFontSize(uiFontSizeTextL);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             // Light yellow at 30 with no outline.
             case EType.eTextLightYellowM:
                 {
                     SetFontColor(uiColorLightYellow);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             case EType.eTextLightYellowS:
                 {
                     SetFontColor(uiColorLightYellow);
                     SetFontSize(uiFontSizeTextS);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;  
             // The outlined light-yellow sizes differ from the plain ones only by the outline
             // effect.
             case EType.eTextLightYellowOutlineL:
                 {
                     SetFontColor(uiColorLightYellow);
                     SetFontSize(uiFontSizeTextL);
                     SetEffect(UILabel.Effect.Outline, new Vector2(1, 1), uiColorYellowOutline);
                 }
                 break; 
             case  EType.eTextLightYellowOutlineM:
                 {
                     SetFontColor(uiColorLightYellow);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.Outline, new Vector2(1, 1), uiColorYellowOutline);
                 }
                 break;  
             case EType.eTextLightYellowOutlineS:
                 {
                     SetFontColor(uiColorLightYellow);
                     SetFontSize(uiFontSizeTextS);
                     SetEffect(UILabel.Effect.Outline, new Vector2(1, 1), uiColorYellowOutline);
                 }
                 break; 
             // The XS outline variant is the only light-yellow style at the 20 scale.
             case EType.eTextLightYellowOutlineXS:
                 {
                     SetFontColor(uiColorLightYellow);
                     SetFontSize(uiFontSizeTextXS);
                     SetEffect(UILabel.Effect.Outline, new Vector2(1, 1), uiColorYellowOutline);
                 }
                 break;    
             // Uses uiColorTextYellow (254,230,148), not the button yellow uiColorYellow.
             case EType.eTextYellowOutline:
                 {
                     SetFontColor(uiColorTextYellow);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.Outline, new Vector2(1, 1), uiColorYellowOutline);
                 }
                 break;  
             // Dark brown (57,46,39) is a separate field from uiColorBrown.
             case EType.eTextDarkBrownL:
                 {
                     SetFontColor(uiColorDarkBrown);
                     SetFontSize(uiFontSizeTextL);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             case EType.eTextDarkBrownM:
                 {
                     SetFontColor(uiColorDarkBrown);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;          
             // eTextDarkBrownS is given the 30 scale, so it renders the same as eTextDarkBrownM.
             case EType.eTextDarkBrownS:
                 {
                     SetFontColor(uiColorDarkBrown);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;           
             // Brown uses uiColorBrown (74,26,9) at 40.
             case EType.eTextBrownL:
                 {
                     SetFontColor(uiColorBrown);
                     SetFontSize(uiFontSizeTextL);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             // Brown at 30.
             case EType.eTextBrownM:
                 {
                     SetFontColor(uiColorBrown);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;            
             // Brown at 25.
             case EType.eTextBrownS:
                 {
                     SetFontColor(uiColorBrown);
                     SetFontSize(uiFontSizeTextS);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;   
             // Brown at the 20 scale.
             case EType.eTextBrownXS:
                 {
                     SetFontColor(uiColorBrown);
                     SetFontSize(uiFontSizeTextXS);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             // Brown2 uses uiColorBrown2 (66,30,8), a slightly different dark brown.
             case EType.eTextBrown2L:
                 {
                     SetFontColor(uiColorBrown2);
                     SetFontSize(uiFontSizeTextL);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             // Brown2 at 30.
             case EType.eTextBrown2M:
                 {
                     SetFontColor(uiColorBrown2);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             // eTextBrown2S is given the 30 scale, so it renders the same as eTextBrown2M.
             case EType.eTextBrown2S:
                 {
                     SetFontColor(uiColorBrown2);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             // Brown2 at the 20 scale.
             case EType.eTextBrown2XS:
                 {
                     SetFontColor(uiColorBrown2);
                     SetFontSize(uiFontSizeTextXS);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             // The yellow text styles use uiColorTextYellow at 40, 30 and 25 with no effect.
             case EType.eTextYellowL:
                 {
                     SetFontColor(uiColorTextYellow);
                     SetFontSize(uiFontSizeTextL);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             case EType.eTextYellowM:
                 {
                     SetFontColor(uiColorTextYellow);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;            
             case EType.eTextYellowS:
                 {
                     SetFontColor(uiColorTextYellow);
                     SetFontSize(uiFontSizeTextS);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;

             // Light green L, M and S map to scales 40, 30 and 25 with no effect.
             case EType.eTextLightGreenL:
                 {
                     SetFontColor(uiColorLightGreen);
                     SetFontSize(uiFontSizeTextL);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             case EType.eTextLightGreenM:
                 {
                     SetFontColor(uiColorLightGreen);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             case EType.eTextLightGreenS:
                 {
                     SetFontColor(uiColorLightGreen);
                     SetFontSize(uiFontSizeTextS);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             // Light brown (179,141,83) follows the same 40, 30, 25 pattern.
             case EType.eTextLightBrownL:
                 {
                     SetFontColor(uiColorLightBrown);
                     SetFontSize(uiFontSizeTextL);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             case EType.eTextLightBrownM:
                 {
                     SetFontColor(uiColorLightBrown);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             case EType.eTextLightBrownS:
                 {
                     SetFontColor(uiColorLightBrown);
                     SetFontSize(uiFontSizeTextS);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             // Red (140,20,0) without outline at 40, 30 and 25.
             case EType.eTextRedL:
                 {
                     SetFontColor(uiColorRed);
                     SetFontSize(uiFontSizeTextL);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             case EType.eTextRedM:
                 {
                     SetFontColor(uiColorRed);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;
             case EType.eTextRedS:
                 {
                     SetFontColor(uiColorRed);
                     SetFontSize(uiFontSizeTextS);
                     SetEffect(UILabel.Effect.None, new Vector2(1, 1), uiColorNone);
                 }
                 break;

             // The red outline variants use light yellow as the outline color.
             case EType.eTextRedOutlineL:
                 {
                     SetFontColor(uiColorRed);
                     SetFontSize(uiFontSizeTextL);
                     SetEffect(UILabel.Effect.Outline, new Vector2(1, 1), uiColorLightYellow);
                 }
                 break;
             case EType.eTextRedOutlineM:
                 {
                     SetFontColor(uiColorRed);
                     SetFontSize(uiFontSizeTextM);
                     SetEffect(UILabel.Effect.Outline, new Vector2(1, 1), uiColorLightYellow);
                 }
                 break;
             case EType.eTextRedOutlineS:
                 {
                     SetFontColor(uiColorRed);
                     SetFontSize(uiFontSizeTextS);
                     SetEffect(UILabel.Effect.Outline, new Vector2(1, 1), uiColorLightYellow);
                 }
                 break;
         }       
    }
    #endregion

    #region member functions

    /// <summary>
    /// Takes a Color, so each Color32 field passed in converts implicitly, mapping 0–255 channels
    /// to 0–1; for example, 246 becomes about 0.965.
    /// </summary>
    void SetFontColor(Color color)
    {
        uiLabelComp.color = color;
    }

    /// <summary>
    /// Size is applied as transform scale rather than a font size. The Vector3 x and y set glyph
    /// width and height, z stays 1, and any scale already on the GameObject is overwritten.
    /// </summary>
    void SetFontSize(Vector3 vec)
    {
        transform.localScale = vec;
    }

    /// <summary>
    /// Writes all three effect properties together, so switching a label to Effect.None also resets
    /// its distance and color.
    /// </summary>
    void SetEffect(UILabel.Effect effect, Vector2 distance, Color color)
    {
        uiLabelComp.effectStyle = effect;
        uiLabelComp.effectDistance = distance;
        uiLabelComp.effectColor = color;
    }

    #endregion

    #region property
    /// <summary>
    /// Serialized style selector read by Init; changing it at runtime does nothing until Init runs
    /// again.
    /// </summary>
    public EType type;
    UILabel uiLabelComp;
    #endregion
}
