/*
 * Keeps named parts in a Composite, keyed by each part's full runtime type name, which Comp sets
 * in its constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.GameLib.General
{
	public abstract class Comp
	{
		public string CLASSNAME { get; set; }
		public Comp()
		{
			CLASSNAME = this.GetType().FullName;
		}
		private void AddComponent(Comp comp)
		{
		
		}
		private void RemoveComponet(Component comp)
		{
		
		}

		private Component GetComponent()
		{
			return null;
		}
	}

	public class Composite: Comp
	{
		private Dictionary<string, Comp> comps = new Dictionary<string, Comp>();

		public Composite ()
		{

		}
	
		public void AddComponent(Comp comp)
		{
			// Dictionary.Add throws if a part of the same type is already stored.
			comps.Add(comp.CLASSNAME, comp);
		}

		public void RemoveComponent(Comp comp)
		{
			foreach(KeyValuePair<String,Comp> item in comps)
			{
				if(item.Value == comp)
				{
					// Leaving the loop right after the removal keeps the dictionary from being
					// enumerated after it changes.
					comps.Remove(item.Key);
					break;
				}
			}
		}
		public Comp GetComponent(string compName)
		{
			if(comps.ContainsKey(compName))
			{
				return comps[compName];
			}
			return null;
		}
	}

}
