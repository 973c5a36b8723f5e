/*
 * A lazily created singleton: DeadInstance clones an object, keeps each resulting GameObject once
 * in a list, and ReleaseAllGo destroys all of them together.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Welvavex.Logic.Role
{
    public class DeadGameObjectMgr
    {
        private DeadGameObjectMgr()
        {
        }
        public static DeadGameObjectMgr GetInstance()
        {
            if (instance == null)
            {
                instance = new DeadGameObjectMgr();
            }
            return instance;
        }

        public GameObject DeadInstance(Object deadObj)
        {
            // If the clone is not a GameObject, null is returned and nothing is kept.
            var result = Object.Instantiate(deadObj) as GameObject;
            if (null == result)
            {
                return result;
            }

            AddGo(result);
            return result;
        }

        public void ReleaseAllGo()
        {
            if ( null == goList || 0 >= goList.Count)
            {
                return;
            }

            // i-- followed by i++ leaves i at 0, so each pass destroys and removes the first entry
            // until the list is empty.
            for (int i =0; i <goList.Count; i--,i++)
            {
                Object.DestroyImmediate(goList[i]);
                goList.RemoveAt(i);
            }

            goList.Clear();
        }

        #region private function
        private void AddGo(GameObject reGo)
        {
            if (null == reGo)
            {
                return;
            }

            // A GameObject already in the list is not added a second time.
            if (!goList.Contains(reGo))
            {
                goList.Add(reGo);
            }
        }
        #endregion private
        #region private var
        static DeadGameObjectMgr instance = null;
        private List<GameObject> goList = new List<GameObject>();
        #endregion private
    }
}
