/*
 * Declares an empty MonoBehaviour component that has no fields or methods.
 */
using UnityEngine;
using Welvavex.Logic.Role;
using Welvavex.Logic;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Stage;

public class SkillDamageTest : MonoBehaviour
{
}
