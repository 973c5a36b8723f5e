/*
 * Shows one of two GameObject lists and hides the other, chosen by comparing a state number with
 * states_1 and then with states_2. Any other number changes nothing, and if both states are equal
 * the first list wins.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Util;

public class SetActiveWithStates : MonoBehaviour
{
    public List<GameObject> status_1_Gos;
    public int states_1;

    public List<GameObject> status_2_Gos;
    public int states_2;

    public void SetStates(int state)
    {
        if (state == states_1)
        {
            HiddenGos(status_1_Gos, false);
            HiddenGos(status_2_Gos, true);
        }
        else
            if (state == states_2)
            {
                HiddenGos(status_1_Gos, true);
                HiddenGos(status_2_Gos, false);
            }
    }

    /// <summary>
    /// A null or empty list asserts and is skipped; null entries inside a list are passed over.
    /// </summary>
    private void HiddenGos(List<GameObject> gos, bool hidden)
    {
        if (gos == null || 0 >= gos.Count)
        {
            Logger.Assert(false, " HiddenGos gos is null! enable all gos list is not null in Inspector! ");
            return;
        }
        GameObject go;
        for(int i = 0, lent = gos.Count; i < lent; i ++)
        {
            go = gos[i];
            if(null != go)
            {
                go.SetActive(!hidden);
            }
        }
    }
}
