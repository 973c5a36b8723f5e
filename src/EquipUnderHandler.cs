using UnityEngine;

/// <summary>
/// Shows the base (under) object that belongs to a state, such as a card's quality or a soldier's
/// career: stateGos[state - 1] is shown and every other one hidden. A state outside the list
/// hides them all.
/// </summary>
public class EquipUnderHandler : MonoBehaviour
{
    public GameObject[] stateGos = new GameObject[0];

    private int curState = -1;

    public void SetState(int state)
    {
        curState = state;
        for (int i = 0; i < stateGos.Length; i++)
        {
            if (null != stateGos[i])
            {
                NGUITools.SetActive(stateGos[i], i == state - 1);
            }
        }
    }

    public int GetState()
    {
        return curState;
    }
}
