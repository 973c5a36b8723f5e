/*
 * Empty marker component; the list polls in StepCommon treat its presence under a scroll view as
 * proof that items exist.
 */
using UnityEngine;

public class NewbiePlaceholder : MonoBehaviour
{
    public NewbiePlaceholder()
    {

    }
}
