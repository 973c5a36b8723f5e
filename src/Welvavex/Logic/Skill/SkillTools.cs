using UnityEngine;
using System.Collections.Generic;

namespace Welvavex.Logic.Skill
{
    public class SkillTools
    {
        /// <summary>
        /// Averages the positions of the non-null objects; returns the origin when there are none.
        /// </summary>
        public static Vector3 GetCenterByGameObjectList(List<GameObject> goList)
        {
            int count = 0;
            Vector3 center = Vector3.zero;
            foreach (GameObject go in goList)
            {
                if (null != go)
                {
                    center += go.transform.position;
                    count++;
                }
            }

            center = count > 0 ? new Vector3(center.x, center.y, center.z) / count : Vector3.zero;
            return center;
        }
    }
}
