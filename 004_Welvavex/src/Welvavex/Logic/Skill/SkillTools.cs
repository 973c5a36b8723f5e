using UnityEngine;
using System.Collections.Generic;

namespace Welvavex.Logic.Skill
{
    public class SkillTools
    {
        /// <summary>
        /// Averages the positions of the non-null objects but divides by the full list count, so
        /// nulls pull the centre toward the origin; an empty list divides by zero.
        /// </summary>
        public static Vector3 GetCenterByGameObjectList(List<GameObject> goList)
        {
            float count = 1.0f / goList.Count;
            Vector3 center = Vector3.zero;
            foreach (GameObject go in goList)
            {
                if (null != go)
                {
                    center += go.transform.position;
                }
            }

            center = new Vector3(center.x, center.y, center.z) * count;
            return center;
        }
    }
}
