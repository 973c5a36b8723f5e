/*
 * Downloads a queued list of files on thread-pool threads, then decompresses them and optionally
 * checks their MD5, and makes one completion callback. Callers queue entries with AddDownloadURL,
 * set the handlers, then call StartDownLoad. StartDownLoad resets the counters and queues one
 * monitor, one downloader per entry and one decompressor per entry. Downloaders claim entries by
 * index, write each to its downloadFilePath and add it to the completed list whether it succeeded
 * or failed. Decompressors wait until every entry is in that list, then take entries by index and
 * unpack the .zip downloads; the monitor polls the counters and calls the handler.
 */
using Welvavex.Base.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using UnityEngine;
using System.Threading;
using System.Security.Cryptography;
using Ionic.Zip;
using Welvavex.Base.Time;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Base.Res.Imple
{
    public class DownMgr
    {
        private const bool IS_OUT_LOG = true;
        /// <summary>
        /// Receives md5Error, which is true after any failed download as well as after an MD5
        /// mismatch.
        /// </summary>
        public delegate void DownloadManagerCompletedEventHandler(bool md5Error);
        /// <summary>
        /// Chooses how a finished download becomes destpath: NONE keeps it as is, SEVEN_ZIP passes
        /// the .pck bytes through LzmaHelper.Decompress, and GZIP extracts the download as a zip
        /// archive with Ionic.Zip beside destpath.
        /// </summary>
        public enum DECOMPRESSION_TYPE
        {
            NONE,
            SEVEN_ZIP,
            GZIP,
        }

        /// <summary>
        /// Per-entry state shared between the downloader thread and the decompressor thread that
        /// handle the entry.
        /// </summary>
        public class DownLoadData
        {
            public string uri;
            public string destpath;
            /// <summary>
            /// Where the downloaded bytes are written; it equals destpath except for SEVEN_ZIP.
            /// </summary>
            public string downloadFilePath;
            public string MD5Hash;
            /// <summary>
            /// Set to true only after a complete download; decompressors skip entries where it is
            /// false.
            /// </summary>
            public bool isFinish;
            public bool isNeedMD5Hash = true;
            public DECOMPRESSION_TYPE decompression_type;
            /// <summary>
            /// Exception from a failed download, or null after a success.
            /// </summary>
            public Exception er;
        }
        private event DownloadManagerCompletedEventHandler completedHandler;
        /// <summary>
        /// Receives the completed-list count each time a decompressor takes an entry.
        /// </summary>
        private event Void_Int downingHandler;

        private int threadNum = 2;
        private int decompressNum = 2;

        /// <summary>
        /// Next entry a downloader claims; guarded by lock on mDownLoadDataList.
        /// </summary>
        private int downloadingDataIndex = 0;
        private int downloadDataCount = 0;
        private int finishDownloadCount = 0;
        /// <summary>
        /// Next completed entry a decompressor takes; guarded by lock on
        /// mDownLoadCompletedDataList.
        /// </summary>
        private int decompressionFileIndex = 0;
        /// <summary>
        /// Counts every completed entry a decompressor has handled, including skipped and failed
        /// ones; it is incremented with Interlocked.
        /// </summary>
        private int decompressFileCount = 0;

        /// <summary>
        /// Set by a failed download or by an MD5 mismatch, then passed to the completion handler.
        /// </summary>
        private bool md5Error = false;

        private bool isDownloadCompleted = false;
        private System.DateTime startDownloadTime;
        private System.DateTime downloadCompletedTime;
        /// <summary>
        /// Sum of zip entry sizes and response ContentLength values, used for the speed log.
        /// </summary>
        private long downloadTotalSize = 0;

        private List<DownLoadData> mDownLoadDataList = new List<DownLoadData>();
        /// <summary>
        /// Every claimed entry is added here once, on success or failure, so its Count reaching
        /// downloadDataCount marks the end of downloading.
        /// </summary>
        private List<DownLoadData> mDownLoadCompletedDataList = new List<DownLoadData>();

        public void AddDownloadURL(string uri, string destpath, DECOMPRESSION_TYPE decompressionType = DECOMPRESSION_TYPE.NONE,bool isNeedMD5Hash = false)
        {
            DownLoadData data = new DownLoadData();
            data.uri = uri;
            data.destpath = destpath;
            data.isFinish = false;
            data.isNeedMD5Hash = isNeedMD5Hash;
            data.decompression_type = decompressionType;
            // Example: destpath "res/a.bin" with SEVEN_ZIP downloads to "res/a.bin.pck" and is
            // decompressed into "res/a.bin"; NONE and GZIP download straight to destpath.
            if (decompressionType == DECOMPRESSION_TYPE.NONE)
            {
                data.downloadFilePath = destpath;
            }
            else if (decompressionType == DECOMPRESSION_TYPE.SEVEN_ZIP)
            {
                data.downloadFilePath = destpath + ".pck";
            }
            else if(decompressionType == DECOMPRESSION_TYPE.GZIP)
            {
                data.downloadFilePath = destpath;
            }

            mDownLoadDataList.Add(data);
			// The old destpath is deleted at queue time, before StartDownLoad, so it is absent
			// until this run writes it.
			if(File.Exists(destpath)){
				File.Delete(destpath);
			}
        }

        public void ClearDownloadURL()
        {
        	// Only the pending list is cleared; StartDownLoad clears the completed list.
        	mDownLoadDataList.Clear();
        }

        public void SetCompletedHandler(DownloadManagerCompletedEventHandler handler)
        {
            completedHandler = handler;
        }

        public void SetDowningHandler(Void_Int handler)
        {
            downingHandler = handler;
        }

        /// <summary>
        /// Logs the pool's maximum, minimum and currently available worker and completion-port
        /// threads; StartDownLoad calls it before and after queueing work.
        /// </summary>
        public static void DumpThreadPoolInformation()
        {
            int workerThreads = 0; 
            int completionPortThreads = 0;
            ThreadPool.GetMaxThreads(out workerThreads, out completionPortThreads);
            Debug.Log("ThreadPool MaxThreads workerThreads " + workerThreads + " completionPortThreads: " + completionPortThreads);
            
            ThreadPool.GetMinThreads(out workerThreads, out completionPortThreads);
            Debug.Log("ThreadPool MinThreads workerThreads " + workerThreads + " completionPortThreads: " + completionPortThreads);

            ThreadPool.GetAvailableThreads(out workerThreads, out completionPortThreads);
            Debug.Log("ThreadPool Avaliable workerThreads " + workerThreads + " completionPortThreads: " + completionPortThreads);
        }

        public void StartDownLoad()
        {
            DumpThreadPoolInformation();

            downloadTotalSize = 0;
            startDownloadTime = System.DateTime.Now;
            downloadingDataIndex = 0;
            finishDownloadCount = 0;
            decompressionFileIndex = 0;
            decompressFileCount = 0;
            // One downloader and one decompressor per entry: with 3 entries, 7 work items are
            // queued, counting the monitor.
            threadNum = mDownLoadDataList.Count;
            decompressNum = mDownLoadDataList.Count;
            downloadDataCount = mDownLoadDataList.Count;
            // The counters and lists are reset before any work item is queued, because the workers
            // read them as soon as they start.
            mDownLoadCompletedDataList.Clear();
            isDownloadCompleted = false;
            md5Error = false;
            
            ThreadPool.QueueUserWorkItem(new WaitCallback(DownloaderMainThreadProc));
            for (int i = 0; i < threadNum; i++)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(DownloadThreadProc));
            }
            for (int i = 0; i < decompressNum; i++)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(DecompressAndMD5ThreadProc));
            }

             DumpThreadPoolInformation();
        }

        private void download_DownloadCompleted()
        {
        }

        public void SetConfig(int pThreadNum)
        {
            threadNum = pThreadNum;
        }

        /// <summary>
        /// Progress from 0 to 1 that counts each entry twice, once when downloaded and once when
        /// processed; with 4 entries, 4 downloaded and 2 processed, the rate is (4 + 2) / 8 = 0.75.
        /// </summary>
        public double Rate
        {
            get
            {
                if (mDownLoadDataList.Count == 0)
                    return 0;
                double rate = (double)(finishDownloadCount + decompressFileCount) / (double)(mDownLoadDataList.Count * 2);
                return rate;
            }
        }


        /// <summary>
        /// Polls every 300 ms under lock(this) in two phases: first it waits for
        /// finishDownloadCount to reach downloadDataCount and logs the speed, then it waits for
        /// decompressFileCount to reach the completed count.
        /// </summary>
        private void DownloaderMainThreadProc(object stateInfo)
        {
            while (true)
            {
                Thread.Sleep(300);
                lock (this)
                {
                    if (isDownloadCompleted == false)
                    {
                        //下载完成 
                        if (finishDownloadCount >= downloadDataCount)
                        {
                            isDownloadCompleted = true;
                            downloadCompletedTime = System.DateTime.Now;
                            // Ticks are 100 ns units, so dividing by 10,000,000 gives seconds;
                            // 25,000,000 ticks is 2.5 s, and 5 MB over that time logs 2 MB/S.
                            float downloadTime = (downloadCompletedTime.Ticks - startDownloadTime.Ticks) / 10000000f;
                            float bytesPerSec = (float)downloadTotalSize / downloadTime;
							float mb = bytesPerSec / (1024f * 1024f);
                            Debug.Log("DownLoader fileNum:" + finishDownloadCount + " costTime:" + downloadTime + "S  " + mb + "MB/S");
                        }
                    }
                    else
                    {
                        //解压全部完成 
                        if (decompressFileCount >= mDownLoadCompletedDataList.Count)
                        {
                            // The loop ends only after the handler has been called, and the
                            // handler runs on this pool thread, not on Unity's main thread.
                            if (completedHandler != null)
                            {
                                float time = (System.DateTime.Now.Ticks - downloadCompletedTime.Ticks) / 10000000f;

                                Debug.Log("Decompress interval form download completed: " + time + " S");
                                completedHandler(md5Error);
                                break;
                            }
                        }
                    }
                }
            }
        }


        //解压线程
        private void DecompressAndMD5ThreadProc(object stateInfo)
        {
            // Each decompressor keeps its own MD5 instance for the hashes it computes.
            MD5 md5 = MD5.Create();
            while (true)
            {
				
                System.Threading.Thread.Sleep(400);
                DownLoadData data = null;
                lock (mDownLoadCompletedDataList)
                {
                    // Nothing is taken until every claimed entry is in the completed list, so
                    // decompression starts only after all downloads have finished or failed.
                    if (decompressionFileIndex < mDownLoadCompletedDataList.Count && mDownLoadCompletedDataList.Count == downloadDataCount)
                    {
                        data = mDownLoadCompletedDataList[decompressionFileIndex];
                        decompressionFileIndex++;
                        downingHandler(mDownLoadCompletedDataList.Count);
                    }
                    else
                    {
                        // The thread exits once downloading is flagged complete and every
                        // completed entry has been handed out; otherwise it sleeps 400 ms and
                        // retries.
                        if (isDownloadCompleted && decompressionFileIndex >= mDownLoadCompletedDataList.Count)
                        {
                            Logger.LogError("close thread:"+System.Threading.Thread.CurrentThread.ManagedThreadId);
                            break;
                        }
                        continue;
                    }
                }

                //根据类型进行解压处理
                if (data != null)
                {
                    // Only finished downloads whose URI ends in ".zip" are hashed or unpacked; the
                    // others are only counted at the end of the loop.
                    if (data.isFinish && data.uri.EndsWith(".zip"))
                    {
                        Debug.Log("Downloader decompress Count: " + decompressFileCount);
                        byte[] compressedData = File.ReadAllBytes(data.downloadFilePath);
                        if(data.isNeedMD5Hash == true)
                        {
                            // BitConverter renders bytes as "3F-A0-…"; removing the dashes and
                            // lower-casing gives the 32-character hex form that is compared with
                            // the .md5 file.
                            var md5Value = md5.ComputeHash(compressedData); 
                            data.MD5Hash = BitConverter.ToString(md5Value);
                            data.MD5Hash = data.MD5Hash.Replace("-", string.Empty);
                            data.MD5Hash = data.MD5Hash.ToLower();
                            Logger.LogError("file:" + data.downloadFilePath +"-------MD5:" + data.MD5Hash);
                        }
                        //7zip压缩（单个文件的压缩）
                        if (data.decompression_type == DECOMPRESSION_TYPE.SEVEN_ZIP)
                        {
                            try
                            {
                                // The decompressed bytes replace compressedData and are written to
                                // destpath, then the .pck download is deleted; on any exception
                                // the entry is logged and still counted.
                                compressedData = LzmaHelper.Decompress(compressedData);
                                FileStream stream = new FileStream(data.destpath, FileMode.OpenOrCreate);
                                stream.Write(compressedData, 0, compressedData.Length);
                                stream.Flush();
                                stream.Close();

                                File.Delete(data.downloadFilePath);

                            }
                            catch (Exception e)
                            {
                                Logger.Assert(false, "sevenzip download file exception: " + e.Message);

                                Logger.LogError("error! when decompress file:" + data.downloadFilePath);
                            }
                        }
                        //zip压缩格式（多文件压缩）
                        else if (data.decompression_type == DECOMPRESSION_TYPE.GZIP)
                        {
                            string folderPath = Path.GetDirectoryName(data.destpath);
                            string name = Path.GetFileNameWithoutExtension(data.destpath);
                            // Example: destpath "dl/pack.zip" reads its expected hash from
                            // "dl/pack.md5"; a missing file is compared as an empty string.
                            string path = folderPath + "/" + name + ".md5";
                            string md5Value = File.Exists(path) ? File.ReadAllText(path) : string.Empty;
                            md5Value = md5Value.Trim(new char[] { '\r', ' ', '\n' });
                            // On a mismatch the archive is not extracted and stays on disk; the
                            // entry is counted here because continue skips the increment at the
                            // end of the loop.
                            if (data.isNeedMD5Hash && !data.MD5Hash.Equals(md5Value))
                            {
                                Logger.LogError("MD5 is not same!!md5Value:"+md5Value+"--data.MD5Hash:"+data.MD5Hash);
                                md5Error = true;
                                Interlocked.Increment(ref decompressFileCount);
                                continue;
                            }
                            try
                            {
                                ZipFile zip = new ZipFile(data.downloadFilePath);   
                                // Every entry is checked before ExtractAll, so a single entry that
                                // resolves outside the folder aborts the whole archive before
                                // anything is extracted.
                                string baseFullPath = Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath);
                                foreach (ZipEntry entry in zip)
                                {
                                    if (!IsInsideFolder(baseFullPath, entry.FileName))
                                    {
                                        zip.Dispose();
                                        throw new IOException("zip entry outside target folder: " + entry.FileName);
                                    }
                                }
                                // Files are extracted into destpath's folder and overwrite
                                // existing ones; the downloaded archive is deleted afterwards.
                                zip.ExtractAll(folderPath,ExtractExistingFileAction.OverwriteSilently);

                                File.Delete(data.downloadFilePath);

                                var enumerator = zip.EntryFileNames.GetEnumerator();
                                // Entry names are only logged here.
                                while (enumerator.MoveNext()) 
                                {
                                    var entryName = enumerator.Current;
                                    string loadFileName = entryName.Substring(entryName.LastIndexOf("/")+1);
                                    Logger.LogMsg("UPDATE! unzip file [" + entryName + "]");
                                }
                                //创建finish标识文件
                                {
                                	
                                    // The flag file for destpath "dl/pack.zip" is "dl/pack.txt",
                                    // beside the extracted files.
                                    string finishPath = Path.GetDirectoryName(data.destpath) + "/" + Path.GetFileNameWithoutExtension(data.destpath) + ".txt";
                                    File.CreateText(finishPath);
							 		Logger.LogError("finish flag");
                                    zip.Dispose();
								}
                            }
                            catch (Exception e)
                            {
                                Logger.Assert(false, "unzip download file exception: " + e.Message);

                                Logger.LogError("error! when decompress file:" + data.downloadFilePath);
                            }
                        }
                    }
                }

                // Each entry taken is counted, whatever happened to it, so decompressFileCount can
                // reach the completed count the monitor waits for.
                Interlocked.Increment(ref decompressFileCount);
            }
        }

        /// <summary>
        /// Resolves the entry against the base folder and accepts only the folder itself or a path
        /// below it. With base "/data/dl", "sub/f" becomes "/data/dl/sub/f" and passes, while
        /// "../x" becomes "/data/x" and fails; the added separator keeps "/data/dl2" from matching
        /// the "/data/dl" prefix.
        /// </summary>
        private static bool IsInsideFolder(string baseFullPath, string entryName)
        {
            string sep = Path.DirectorySeparatorChar.ToString();
            string root = baseFullPath.EndsWith(sep) ? baseFullPath : baseFullPath + sep;
            string target = Path.GetFullPath(Path.Combine(baseFullPath, entryName));
            // The comparison is ordinal, so paths that differ only in letter case count as
            // different.
            return target == baseFullPath || target.StartsWith(root, StringComparison.Ordinal);
        }

        //下载线程
        private void DownloadThreadProc(object stateInfo)
        {
            // Each downloader claims the next entry under the lock and exits once the index
            // reaches downloadDataCount.
            while (true)
            {
                DownLoadData data = null;
                lock (mDownLoadDataList)
                {
                    if (downloadingDataIndex >= downloadDataCount)
                    {
                        break;
                    }
                    else
                    {
						UnityEngine.Debug.Log("new thread "+downloadingDataIndex);
                        data = mDownLoadDataList[downloadingDataIndex];
                        downloadingDataIndex++;
                    }
                }
                FileStream outStream = null;
                try
                {
                    // Any earlier file at downloadFilePath is removed, and FileMode.Create starts
                    // an empty one.
                    if (File.Exists(data.downloadFilePath))
                    {
                        File.Delete(data.downloadFilePath);
                    }
                    outStream = new FileStream(data.downloadFilePath, FileMode.Create, FileAccess.Write);

                    if (data.uri.StartsWith("jar:file"))
                    {
                        //WWW只能在主线程创建，这里直接从安装包(zip)里读出该文件
                        string[] jar = data.uri.Substring("jar:file://".Length).Split(new string[] { "!/" }, StringSplitOptions.None);
                        ZipFile apk = ZipFile.Read(jar[0]);
                        ZipEntry asset = apk[jar[1]];
                        // If the package has no such entry, the empty output file is deleted and
                        // the entry is marked unfinished.
                        if (asset != null)
                        {
                            downloadTotalSize += asset.UncompressedSize;
                            asset.Extract(outStream);
                            outStream.Flush();
                            outStream.Close();

                            data.isFinish = true;
                            data.er = null;
                        }
                        else
                        {
                            outStream.Close();
                            data.isFinish = false;
                            if (File.Exists(data.downloadFilePath))
                            {
                                File.Delete(data.downloadFilePath);
                            }
                            Debug.Log("www download file failed :" + data.uri);

                        }
                        apk.Dispose();
                    }
                    else
                    {
                        HttpWebRequest hwr = (HttpWebRequest)WebRequest.Create(data.uri);

                        HttpWebResponse response = (HttpWebResponse)hwr.GetResponse();

                        // Only status 200 counts as success; the body is copied in 4 KB blocks
                        // until Read returns 0.
                        if ((int)response.StatusCode == 200)
                        {
                            Stream responseResult = response.GetResponseStream();
                            downloadTotalSize += response.ContentLength;

                            int count = 0;
                            byte[] buffer = new byte[1024 * 4];
                            while ((count = responseResult.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                outStream.Write(buffer, 0, count);
                            }
                            outStream.Flush();
                            outStream.Close();

                            response.Close();

                            data.isFinish = true;
                            data.er = null;
                        }
                        else
                        {
                            outStream.Close();

                            response.Close();

                            // For any other status the partial output is deleted and the entry
                            // stays unfinished.
                            data.isFinish = false;
                            if (File.Exists(data.downloadFilePath))
                            {
                                File.Delete(data.downloadFilePath);
                            }
                            Debug.LogError("DownloaderManager Http Satus code " + response.StatusCode);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception closes the stream, stores the exception in er and deletes the
                    // partial file.
                    Logger.LogError("dwonloader manager exception: " + e.Message);
                    if (outStream != null)
                        outStream.Close();
                    data.isFinish = false;
                    data.er = e;
                    if (File.Exists(data.downloadFilePath))
                    {
                        File.Delete(data.downloadFilePath);
                    }
                }

                //下载成功的文件加入解压列表
                if (data.isFinish)
                {
                    // Both outcomes add the entry and increment finishDownloadCount under the same
                    // lock, so the completed list reaches downloadDataCount once every entry is
                    // claimed and handled.
                    lock (mDownLoadCompletedDataList)
                    {
                        Logger.LogError("downloadfinish:" + data.uri);
                        mDownLoadCompletedDataList.Add(data);
                        finishDownloadCount++;
                    }
                }
                else
                {
                    //下载失败的文件也计入（不解压），完成时按出错上报
                    lock (mDownLoadCompletedDataList)
                    {
                        // A failed download sets md5Error, so the completion handler reports a
                        // failure even though no hash was checked.
                        md5Error = true;
                        mDownLoadCompletedDataList.Add(data);
                        finishDownloadCount++;
                    }
                }
            }
        }
    }
}
