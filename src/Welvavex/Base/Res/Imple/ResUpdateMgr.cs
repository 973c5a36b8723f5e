/*
 * Turns a finished batch of update downloads into entries of the resource cache. When
 * isDownloadFinish is set, the next Update clears it and walks completedDataList, passing each
 * file that exists on disk to the ResCacheMgr of the ResMgr singleton. It then saves the cache
 * once, logs timings and calls the handler set through SetCompleteHandler.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

namespace Welvavex.Base.Res.Imple
{
    public class ResUpdateMgr
    {
        public delegate void UpdateResCompleteHandler();

        private DownMgr httpDownloader = new DownMgr();
        private List<BundleToPckFile> downloadBundleList = new List<BundleToPckFile>();
        private List<DownMgr.DownLoadData> completedDataList;
        private UpdateResCompleteHandler completeHandler;
        private int targetFrameRate = 1;
        private const bool IS_OUT_LOG = true;


        private DateTime _downloadStartDateTime;
        private DateTime _downloadCompleteDateTime;

        private bool isDownloadFinish = false;

        private bool isUpdating = false;

        public ResUpdateMgr()
        {
        }

        public void SetCompleteHandler(UpdateResCompleteHandler handler)
        {
            completeHandler = handler;
        }

        /// <summary>
        /// Passes through the download rate reported by the DownMgr.
        /// </summary>
        public double Rate
        {
            get
            {
                return httpDownloader.Rate;
            }
        }

        public bool IsUpdating
        {
            get
            {
                return isUpdating;
            }
        }

        public void Update()
        {
            // Clearing the flag first makes the cache pass run once per set flag, even though
            // Update is called every frame.
            if (isDownloadFinish)
            {
                isDownloadFinish = false;
                UpdateResCacheMgr();
            }
        }

        private void UpdateResCacheMgr()
        {
            ResCacheMgr cacheMgr = ResMgr.GetInstance().CacheMgr;
            // One MD5 instance is shared by every file in the loop that goes through the hashing
            // overload.
            MD5 md5 = MD5.Create();
            float unpressSumTime = 0;
            float md5SumTime = 0;
            float IO1SumTime = 0;
            float IO2SumTime = 0;
            float IO3SumTime = 0;
            for (int i = 0; i < completedDataList.Count; i++)
            {
                // Files that are missing are logged and skipped, and nothing is cached for them.
                if (File.Exists(completedDataList[i].destpath))
                {
                    // Entries that carry an MD5 hash and use SEVEN_ZIP pass that stored hash.
                    // Every other entry goes through the overload that takes the MD5 instance and
                    // reports four durations through out parameters, which are summed into the
                    // totals.
                    if (completedDataList[i].isNeedMD5Hash
                        && completedDataList[i].decompression_type == DownMgr.DECOMPRESSION_TYPE.SEVEN_ZIP)
                    {
                        cacheMgr.CacheToLocalStorage(completedDataList[i].destpath, completedDataList[i].MD5Hash);
                    }
                    else
                    {
                        Debug.Log(String.Empty + completedDataList[i].destpath + " not need md5hash and decompress");
                        float _unpressSumTime = 0;
                        float _md5SumTime = 0;
                        float _IO1SumTime = 0;
                        float _IO2SumTime = 0;
                        cacheMgr.CacheToLocalStorage(completedDataList[i].destpath, md5, out _unpressSumTime, out _md5SumTime, out _IO1SumTime, out _IO2SumTime);
                        unpressSumTime += _unpressSumTime;
                        md5SumTime += _md5SumTime;
                        IO1SumTime += _IO1SumTime;
                        IO2SumTime += _IO2SumTime;
                        DateTime iO3SumTimeStartDatetime = DateTime.Now;

                        // A tick is 100 ns, so dividing by 10,000,000 gives seconds.
                        IO3SumTime += (DateTime.Now.Ticks - iO3SumTimeStartDatetime.Ticks) / 10000000f;
                    }

                }
                else
                {
                    Debug.Log("destpath not exit :" + completedDataList[i].destpath);
                }
            }

            // Runs after the loop, so the cache is saved once per batch rather than once per file.
            cacheMgr.SaveChanges();

            // Time from the download-complete timestamp to now, which is logged below as the
            // unpress time.
            float iO4SumTime = (DateTime.Now.Ticks - _downloadCompleteDateTime.Ticks) / 10000000f;
            // For example, 25,000,000 ticks between the start and complete timestamps logs as 2.5
            // seconds.
            float downloadTotleTime = (_downloadCompleteDateTime.Ticks - _downloadStartDateTime.Ticks) / 10000000f;
            Debug.Log("ResUpdateMgr downloadTime: " + downloadTotleTime);
            Debug.Log("ResUpdateMgr unpressTime: " + iO4SumTime);

            Debug.Log("unpressSumTime : " + unpressSumTime);
            Debug.Log("md5SumTime : " + md5SumTime);
            Debug.Log("IO1SumTime : " + IO1SumTime);
            Debug.Log("IO2SumTime : " + IO2SumTime);
            Debug.Log("IO3SumTime : " + IO3SumTime);

            if (completeHandler != null)
            {
                completeHandler();
            }
        }

        private class BundleToPckFile
        {
            public string bundleName;
            public string pckFilePath;
            public string bundleFilePath;
            public string remoteUri;
        }
    }
}
