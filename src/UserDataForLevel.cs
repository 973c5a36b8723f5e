/*
 * Unity component that only holds a StageListData reference and a prefab GameObject, with no
 * behaviour.
 */
using UnityEngine;
using Welvavex.Logic.UData;

public class UserDataForLevel : MonoBehaviour 
{
    public StageListData stageListData;
    public GameObject prefab;
}
