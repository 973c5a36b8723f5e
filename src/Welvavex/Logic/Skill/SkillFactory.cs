/*
 * Returns the SkillMgr singleton through the ISkillMgr interface, giving callers one access point
 * for skill management.
 */
using UnityEngine;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Skill.Impl;

namespace Welvavex.Logic.Skill
{
    public class SkillFactory
    {
        public static ISkillMgr GetInstance()
        {
          return SkillMgr.GetInstance();
        }
    }
}
