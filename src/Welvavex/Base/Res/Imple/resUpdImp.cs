/*
 * IResUpdater built on a DownMgr. AddUpdRes replaces the download list with one GZIP entry per
 * URL, saved under savePath by the URL's file name. Start installs the completion and progress
 * handlers, starts downloading and stores the caller's callbacks. Downloader callbacks are
 * dispatched as events on the global EventSystem, and the listeners registered in the constructor
 * forward each event's value to the stored callbacks.
 */
using System;
using System.IO;

using Welvavex.Base.Event;
using Welvavex.Base.Util;

namespace Welvavex.Base.Res.Imple
{
	public class ResUpdImp : IResUpdater {
		public ResUpdImp()
		{
			Welvavex.Base.Event.EventSystem.Instance().RegistEventListener(evtName, ResUpdFinEventCB);
			Welvavex.Base.Event.EventSystem.Instance().RegistEventListener(downingName, DowningEventCB);
		}
		public void Start(Void_Bool updFinCB, Void_Int downCB)
		{
			httpDownloader.SetCompletedHandler(DownFinCB);
			httpDownloader.SetDowningHandler(DowningCB);	
			httpDownloader.StartDownLoad();
			_updFinCB = updFinCB;
			_downingCB = downCB;
		}
		public void Shutdown()
		{
			httpDownloader.ClearDownloadURL();
		}
		public void AddUpdRes(string[] url, string savePath)
		{
			// Null or empty input is reported through Logger.Assert, and the current download list
			// is left as it was.
			if(url == null || 0 >= url.Length)
			{
				Logger.Assert(false, "error! ResUpdImp.AddUpdRes(url==null or empty!)");
				return;
			}
			
			if(string.IsNullOrEmpty(savePath))
			{
				Logger.Assert(false, "error! ResUpdImp.AddUpdRes(savePath==null or empty!)");
				return;
			}
			// Each call replaces the previous list instead of adding to it.
			httpDownloader.ClearDownloadURL();
			urlLength = url.Length;
			for(int i=0,imax=url.Length; i<imax; ++i)
			{
				// new Uri throws UriFormatException for a relative or malformed URL.
				Uri uri = new Uri(url[i]);
				// AbsolutePath excludes the query string, so ".../v2/patch.gz?k=1" is saved as
				// savePath + "/patch.gz". Two URLs that end in the same file name therefore share
				// one destination.
				string destinationPath = savePath + "/" + Path.GetFileName(uri.AbsolutePath);
				httpDownloader.AddDownloadURL(url[i], destinationPath, DownMgr.DECOMPRESSION_TYPE.GZIP , true);	
				Logger.LogError("UPDATE! start download resource" + url[i]);
			}
		}
		
		#region NODE private			
		private void DownFinCB(bool mdError)
		{
			EventSystem.Instance().DispatchEvent(evtName, mdError);
		}
		private void DowningCB(int max)
		{
			EventSystem.Instance().DispatchEvent(downingName, max);
		}
		private void ResUpdFinEventCB(EventBase data)
        {
          if(_updFinCB!= null)
          {
          		// The unboxing cast needs the event value to be a bool, which DownFinCB supplies.
          		_updFinCB((bool)data.eventValue);
          }
        }
		
		private void DowningEventCB(EventBase data)
        {
          if(_downingCB != null)
          {
          		// The unboxing cast needs an int, which DowningCB supplies.
          		_downingCB((int)data.eventValue);
          }
        }
		#endregion
		
		
		#region NODE private
		private Void_Bool _updFinCB;
		private Void_Int _downingCB;
		private string evtName = "__resupdfin";
		private string downingName = "__downing";
		
		private ResMgr resMgrImpl;
		private DownMgr httpDownloader = new DownMgr();
		private int urlLength;
		#endregion
	}
}
