/*
 * A download task that delivers one WWW result to any number of LoadFinishFunc listeners. Its
 * forceRemote flag chooses between the loader's normal URL and its remote URL. It counts requests,
 * including stall restarts, and times the latest request and the whole task for the finish log.
 * While FinishTask runs, inFinish makes AddListener call a late listener at once with the result
 * instead of queuing it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using Welvavex.Base.Util;

namespace Welvavex.Base.Res.Imple
{
	public class WWWFileDownloadTask : DownloadTask
	{
		public delegate void LoadFinishFunc(string name, WWW www);
		
		private bool forceRemote = false;	
		private bool inFinish = false;
		private WWW data;
		private List<LoadFinishFunc> listenerList = new List<LoadFinishFunc>();
		
		private int req_count = 0;
		private Stopwatch sw_downlaod = new Stopwatch();
		private Stopwatch sw_request = new Stopwatch();
		
		public WWWFileDownloadTask()
		{
			
		}
		
		public void Init(ResLoader loader, string name, bool forceRemote)
		{
			base.Init(loader, name);
			this.forceRemote = forceRemote;
			req_count = 0;
			// This stopwatch runs from Init to FinishTask, so the request time includes any wait
			// in ResLoader's wait map and every restart.
			sw_request.Start();
		}
		public override void Release()
		{
			inFinish = false;
			data = null;
			listenerList.Clear();
			base.Release();
		}

		public override void ReqWWW()
		{
			// Incremented on every call, including restarts from DownloadTask.Update. The download
			// stopwatch restarts, so the logged download time covers only the latest request.
			req_count++;
			sw_downlaod.Reset();
			sw_downlaod.Start();
			if (!this.forceRemote)
			{
				base.ReqWWW();
			}
			else
			{
				this.www = this.loader.GetRemoteWWWFromUrl(this.name);
			}
			Logger.LogMsg("start download res: " + www.url);
		}

		public void AddListener(LoadFinishFunc func)
		{
			if(func == null)
			{
				return;
			}
			
			// inFinish is true only inside FinishTask. A listener added by another listener's
			// callback is therefore called directly, instead of being added to listenerList while
			// that list is being enumerated.
			if(this.inFinish)
			{
				func(this.name, this.data);
				return;
			}
			listenerList.Add(func);
		}
		
		public override void FinishTask()
		{
			inFinish = true;	
			
			// The loader caches the WWW locally before any listener sees it.
			base.FinishTask();
			// null unless the request reports done, so listeners may receive null.
			data = GetData();
			
			sw_downlaod.Stop();
			sw_request.Stop();
			string log = 
				"downlaod res finish: " + name 
				+ "\nurl: " + WWW.UnEscapeURL(www.url)
				+ "\nerror: " + ((www.error != null) ? www.error : "no error")
				+ "\nsize: " + (www.bytes != null ? www.bytes.Length : 0)
				+ "\ndownload time: " + sw_downlaod.ElapsedMilliseconds
				+ "\nreq count: " + req_count
				+ "\nreq time: " + sw_request.ElapsedMilliseconds;
			Logger.LogMsg(log);
				
			foreach (LoadFinishFunc func in listenerList)
			{
				func(name, data);
			}
			
			// The state is reset here, and Release does the same when ResLoader releases the task.
			listenerList.Clear();
			data = null;
			
			inFinish = false;
		}
		
		protected WWW GetData()
		{
			if(!IsDone)
			{
				return null;
			}
			if(this.www == null)
			{
				return null;
			}
			
			return this.www;
		}
	}
}
