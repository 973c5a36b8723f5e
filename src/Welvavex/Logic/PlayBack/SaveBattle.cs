/*
 * Records a battle's timed actor actions so they can be replayed. SaveBattle is a lazily created
 * singleton. It holds an ActorDictionary of actors by integer id, a list of ActionRecord entries,
 * a start time, a playback flag and a formation. SaveAction stores an action only while a non-zero
 * start time is set, and stores its time relative to that start. PlayBack later calls OnTimer on
 * every stored record. Destroy empties both collections and drops the singleton, so the next
 * GetInstance call builds a fresh, empty one.
 */
using System;
using System.Collections.Generic;
using Welvavex.Logic.Role.Imple;
using Welvavex.Base.Util;
using UnityEngine;

namespace Welvavex.Logic.PlayBack
{
    public class SaveBattle
    {
        public static SaveBattle instance;
        
        private ActorDictionary actor_dictionary = new ActorDictionary();
        private List<ActionRecord> actionsList = new List<ActionRecord>();
        /// <summary>
        /// Zero means recording is off; SaveAction measures every stored action time from this
        /// value.
        /// </summary>
        private float start_time;
        private bool is_playback;
        private PlayBackFormation formation = new PlayBackFormation();

        public SaveBattle()
        {
        }

        public static SaveBattle GetInstance()
        {
            if (instance == null)
            {
                instance = new SaveBattle();
            }
            return instance;
        }

        public ActorDictionary GetActorDictionary()  {
            return actor_dictionary;
        }

        public List<ActionRecord> GetActoinsList()  {
            return actionsList;
        }

        public void ClearActorList()  {
            actor_dictionary.Clear();
        }

        public void ClearActionsList() {
            actionsList.Clear();
        }

        public void ShowActionsList()
        {
            Debug.Log("-----------------------------");
            Debug.Log(" Actions List Count : " + actionsList.Count);
            foreach (ActionRecord ar in actionsList)
            {
                Debug.Log("##############################");
                Debug.Log("Actor Id : " + ar.this_actor_id);
                Debug.Log("Action Type : " + ar.action_type);
                Debug.Log("Start Time : " + ar.start_time);
                Debug.Log("Pos : " + ar.pos);
                Debug.Log("Target Actor Id : " + ar.target_actor_id);
                Debug.Log("Target Flag Id : " + ar.target_flag_id);
            }
        }

        public void SetStartTime(float t) {
            start_time = t;
        }

        public float GetStartTime() {
            return start_time;
        }

        public void ClearTime()
        {
            SetStartTime(0f);
        }

        public void SaveAction(int this_actor_id, int action_type, float time, Vector3 pos, int target_actor_id, int target_flag_id)
        {
            // While start_time is zero the action is dropped, so ClearTime also stops recording
            // until SetStartTime sets a new non-zero start.
            if (!MathUtil.FloatEqual(0f, start_time))
            {
                ActionRecord ar = new ActionRecord();
                ar.this_actor_id = this_actor_id;
                ar.action_type = action_type;
                // Stored time is relative to the battle start; example: start 10.0 and an action
                // at 12.5 store 2.5.
                ar.start_time = time - start_time;
                ar.pos = pos;
                ar.target_actor_id = target_actor_id;
                ar.target_flag_id = target_flag_id;

                actionsList.Add(ar);
            }
        }

        public void PlayBack() {
            Debug.Log("Actions List : " + actionsList.Count);
            // Records replay in the order SaveAction added them, not sorted by their start_time.
            foreach (ActionRecord ar in actionsList)
            {
                ar.OnTimer();
            }
        }

        public void SetIsPlayBack(bool p) {
            is_playback = p;
        }

        public bool GetIsPlayBack() {
            return is_playback;
        }

        public PlayBackFormation GetPlayBackFormation()
        {
            return formation;
        }

        public void Destroy()
        {
            ClearActorList();
            ClearActionsList();
            // Only the static reference is cleared; a caller still holding the old object keeps
            // using it with its now empty collections.
            instance = null;
        }
    }

    public class ActorDictionary
    {
        private Dictionary<int, Actor> dictionary;

        public ActorDictionary()
        {
            dictionary = new Dictionary<int, Actor>();
        }

        public void Add(int index, Actor actor)
        {
            // Dictionary.Add throws on a duplicate id, so each actor id can be added once between
            // clears.
            dictionary.Add(index, actor);        
        }

        public Actor Get(int index)
        {
            Actor actor = null;
            // Returns null for 0, negative ids and any id above the current entry count; example:
            // with 3 actors, Get(4) is null without a lookup.
            if (index > 0 && index <= dictionary.Count)
            {
                actor = dictionary[index];
            }
            return actor;
        }

        public void Clear()
        {
            dictionary.Clear();
        }

        public void ShowActors()
        {
            foreach (KeyValuePair<int, Actor> p in dictionary)
            {
                Debug.Log("Actor ID : " + p.Key);
            }
        }

        ~ActorDictionary()
        {
            Clear();
        }

    }
}
