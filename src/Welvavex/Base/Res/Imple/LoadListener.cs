/*
 * Wraps a callback given as a target object plus a method, found by name among public and
 * non-public, instance and static methods. The target is held only through a weak reference, so
 * the listener does not keep it alive, and Invoke does nothing once the target is collected. On
 * null input, a missing method or a CheckParam refusal, the listener stays empty and Invoke is a
 * no-op.
 */
using System.Reflection;

using Welvavex.Base.Util;

namespace Welvavex.Base.Res.Imple
{
	public abstract class LoadListener
	{
		System.WeakReference weakRef;
		MethodInfo method;
				
		public LoadListener(object target, string methodName)
		{
			if(target == null)
			{
				Logger.LogError("target is null");
				return;
			}
			if(methodName == null || methodName == string.Empty)
			{
				Logger.LogError("method name is null");
				return;
			}
			
			// Looking up by name alone throws AmbiguousMatchException when the method is
			// overloaded.
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			if(method == null)
			{
				Logger.LogError("class [" + target.GetType() + "] no method [" + methodName + "]");
				return;
			}
			
			this.Init(target, method);
		}
		public LoadListener(object target, MethodInfo method)
		{
			if(target == null)
			{
				Logger.LogError("target is null");
				return;
			}
			if(method == null)
			{
				Logger.LogError("method is null");
				return;
			}
			
			this.Init(target, method);
		}
		
		internal virtual void Invoke(params object[] args)
		{
			// Covers both a collected target and a listener whose constructor or CheckParam never
			// stored one.
			if(weakRef == null || weakRef.Target == null)
			{
				return;
			}
			method.Invoke(this.weakRef.Target, args);
		}
		
		protected void Init(object target, MethodInfo info)
		{
			bool pass = this.CheckParam(info);
			if(pass)
			{
				this.method = info;
				this.weakRef = new System.WeakReference(target);
			}
		}
		
		/// <summary>
		/// 检查监听的回调函数格式是否合法
		/// 此方法可重写
		/// </summary>
		protected virtual bool CheckParam(MethodInfo info)
		{
			return true;
		}
	}
}
