using UnityEngine;

public class UIPage : MonoBehaviour
{
  public enum InputState
  {
    eUIInputState,
    eSceneInputState,
    eSceneInputDelay
  }

  private InputState mCurrentState;
  private int mPressCount = 0;
    
  /// <summary>
  /// Clears held presses; MouseFocus turns false on the second Update after this.
  /// </summary>
  public void Reset()
  {
    mPressCount = 0;
  }

  void Update()
  {
    if(mPressCount > 0 )
    {
      mCurrentState = InputState.eSceneInputState;
    }
    else
    {
      if (mCurrentState == InputState.eSceneInputState)
      {
        // After the last release, MouseFocus stays true for one more frame before the UI state
        // takes over.
        mCurrentState = InputState.eSceneInputDelay;
      }
      else if (mCurrentState == InputState.eSceneInputDelay)
      {
        mCurrentState = InputState.eUIInputState;
      }
      else
      {
        mCurrentState = InputState.eUIInputState;
      }
    }

    if (mCurrentState == InputState.eUIInputState)
    {
      Welvavex.InputMgr.GetInstance().MouseFocus = false;
    }
    else if (mCurrentState == InputState.eSceneInputDelay || mCurrentState == InputState.eSceneInputState)
    {
      Welvavex.InputMgr.GetInstance().MouseFocus = true;
    }
  }

  void OnPress(bool isPressed)
	{
    if (isPressed)
    {
      mPressCount++;
    }
    else
    {
      --mPressCount;
      // An unmatched release would push the count below zero; clamping lets later presses count
      // from zero.
      if (mPressCount < 0)
      {
        mPressCount = 0;
      }
    }
  }

  void OnDropTo(GameObject toGo)
  {
    //when drag a item to a place, who will ignore OnPress event, 
    //because the thing may drop to a nonexistent place.So we should 
    //make the pressCount become the value before drag.
    --mPressCount;
    if (mPressCount < 0)
    {
      mPressCount = 0;
    }
  }
}
