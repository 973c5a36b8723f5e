/*
 * Base class for one named WWW download run by ResLoader. Init binds the loader and the name, and
 * ReqWWW has the loader build the request. Update runs each frame while the task is active,
 * FinishTask passes the finished WWW to the loader for local caching, and Release drops the
 * references. Every property reads through to the current WWW, so ReqWWW must have run before any
 * property is read.
 */
using UnityEngine;
using Welvavex.Base.Time;
using Welvavex.Base.Util;

namespace Welvavex.Base.Res.Imple
{
	/// <summary>
	/// 加载www的任务
	/// </summary>
	public abstract class DownloadTask
	{
		/// <summary>
		/// Time since progress last rose, counted in SysDeltaTime units and compared against
		/// DEADTH_LINK_TIME to detect a stalled request.
		/// </summary>
		protected long timer = 0;
		protected float progress = 0f;
		
		protected ResLoader loader;
		protected string name;
		protected WWW www;
		
		protected DownloadTask()
		{
			
		}
		
		public bool IsDone
		{
			get { return www.isDone; }
		}
		
		public float Progress
		{
			get { return www.progress; }
		}
		
		public string Error
		{
			get { return www.error; }
		}
		//Name
		public string Name
		{
			get { return name; }
		}
		
		public string Url
		{
			get { return www.url; }
		}
		
		public string Text
		{
			get { return www.text; }
		}
		
		public ResLoader Loader
		{
			get { return loader; }
		}
		
		public virtual void Init(ResLoader loader, string name)
		{
			this.loader = loader;
			this.name = name;
			
			timer = 0;
			progress = 0;
		}
		
		public virtual void Release()
		{
			name = null;
			loader = null;
			www = null;
		}
		
		public virtual void ReqWWW()
		{
			www = loader.GetWWWFromUrl(name, false);
		}
		
		public virtual void FinishTask()
		{
			loader.WWWDownloadFinish(this.www);
		}
		
		/// <summary>
		/// 每帧更新
		/// </summary>
		public virtual void Update()
		{
			// On an error the method returns early, so the stall timer neither advances nor
			// triggers a restart.
			if(www.error != null && www.error != string.Empty)
			{
				Logger.LogError(string.Concat(new object[]
				           	{
								"www error when download: ",
								name, 
								":", www.url, 
								":", www.error
				           	}));				
				return;
			}
			
			// Any rise in progress resets the stall timer. For example, with 0.4 recorded, a frame
			// that still reads 0.4 leaves the timer growing.
			if(this.IsDone || this.Progress > progress)
			{
				timer = 0;
				progress = Progress;		
			}
			
			// SysDeltaTime is taken as milliseconds here: DEADTH_LINK_TIME is ten minutes without
			// progress, after which the request is restarted.
			if(timer >= ResDefine.GetInstance().DEADTH_LINK_TIME)	//10分钟
			{
				// The new request replaces www, so the warning below logs the new request's URL.
				this.ReqWWW();
				timer = 0;
				progress = 0f;
				Logger.LogWarning( string.Concat(new object[]
				           			{
				"dead link: ", 
				name, ":", www.url
				           			}));
			}
	
			timer += Clock.GetInstance().SysDeltaTime;			
		}
	}
}
