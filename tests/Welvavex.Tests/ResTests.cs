using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Base.Res.Imple;
using Xunit;

namespace Welvavex.Tests
{
    [Collection("InProcess")]
    public class ResTests
    {
        [Fact]
        public void ResourcePathsOnTheDesktopPlayer()
        {
            Assert.False(Application.isMobilePlatform);
            IRes res = IResFact.Inst();

            // The desktop player keeps its local bundles beside the data and reads the shipped ones
            // from the iphone folder of the streaming assets.
            Assert.Equal(Application.dataPath + "/LocalRes", res.GetResPath(EResPathType.eLocal));
            Assert.Equal(Application.streamingAssetsPath + "/res/iphone", res.GetResPath(EResPathType.eOrig));
            Assert.Equal(Application.persistentDataPath, res.GetResPath(EResPathType.ePersData));
            Assert.Equal(Application.streamingAssetsPath, res.GetResPath(EResPathType.ePackData));
            Assert.Equal(res.GetResPath(EResPathType.eLocal), res.GetResPath(EResPathType.kResPath_DataProj));
        }

        /// <summary>A finish listener that asks for the same file once more, as a retry after an error does.</summary>
        class Retry
        {
            public ResMgr mgr;
            public List<WWW> answers = new List<WWW>();
            void OnFirst(string name, WWW www) { answers.Add(www); mgr.GetWWWFile(name, new WWWLoadListener(this, "OnAgain"), false); }
            void OnAgain(string name, WWW www) { answers.Add(www); }
        }

        [Fact]
        public void AFileAskedForAgainFromItsFinishListenerIsLoadedAgain()
        {
            Retry retry = new Retry { mgr = new ResMgr() };
            retry.mgr.CacheMgr.Start();
            // The file is missing: the listener retries once after the error.
            retry.mgr.GetWWWFile("missing.txt", new WWWLoadListener(retry, "OnFirst"), false);
            retry.mgr.Loader.Update();
            retry.mgr.Loader.Update();

            Assert.Equal(2, retry.answers.Count);
            Assert.NotNull(retry.answers[0].error);
            Assert.NotSame(retry.answers[0], retry.answers[1]);
        }

        /// <summary>Runs the downloads: the md5Error its finish handler reports, or null if it reports nothing in 10 s.</summary>
        static bool? Download(DownMgr down)
        {
            System.Threading.ManualResetEventSlim done = new System.Threading.ManualResetEventSlim();
            bool md5Error = false;
            down.SetDowningHandler(max => { });
            down.SetCompletedHandler(error => { md5Error = error; done.Set(); });
            down.StartDownLoad();
            return done.Wait(10000) ? md5Error : (bool?)null;
        }

        static bool? Download(string uri, string dest)
        {
            DownMgr down = new DownMgr();
            down.AddDownloadURL(uri, dest);
            return Download(down);
        }

        [Fact]
        public void AFilePackedInTheAppIsCopiedOutByItsJarAddress()
        {
            // As the streaming assets of an Android player are addressed: jar:file://<apk>!/assets/<file>.
            string dir = Path.Combine(Path.GetTempPath(), "welvavex-jar-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (ZipFile apk = new ZipFile())
            {
                apk.AddEntry("assets/res/curSrcVersion", "res:1;");
                apk.Save(dir + "/app.apk");
            }

            Assert.False(Download("jar:file://" + dir + "/app.apk!/assets/res/curSrcVersion", dir + "/curSrcVersion"));
            Assert.Equal("res:1;", File.ReadAllText(dir + "/curSrcVersion"));
            // A file the package lacks fails, and the finish handler reports it as an error.
            Assert.True(Download("jar:file://" + dir + "/app.apk!/assets/res/missing", dir + "/missing"));
        }

        [Fact]
        public void AnUpdatePackWhoseMd5FileFailedIsReportedAsAnErrorAndItsRetryIsNot()
        {
            // The pack's zip arrives, its .md5 does not: the check has nothing to compare with.
            string dir = Path.Combine(Path.GetTempPath(), "welvavex-md5-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (ZipFile pack = new ZipFile())
            {
                pack.AddEntry("checksum", "RES_VERSION=2");
                pack.Save(dir + "/resource_1.zip");
            }
            using (ZipFile apk = new ZipFile())
            {
                apk.AddFile(dir + "/resource_1.zip", "assets");
                apk.Save(dir + "/app.apk");
            }
            Directory.CreateDirectory(dir + "/update");
            DownMgr down = new DownMgr();
            System.Action addPack = () =>
            {
                down.AddDownloadURL("jar:file://" + dir + "/app.apk!/assets/resource_1.zip", dir + "/update/resource_1.zip", DownMgr.DECOMPRESSION_TYPE.GZIP, true);
                down.AddDownloadURL("jar:file://" + dir + "/app.apk!/assets/resource_1.md5", dir + "/update/resource_1.md5", DownMgr.DECOMPRESSION_TYPE.GZIP, true);
            };
            addPack();

            Assert.True(Download(down));
            Assert.False(File.Exists(dir + "/update/checksum"));

            // The retry, as the boot makes it after an error, finds the .md5 and reports no error.
            File.WriteAllText(dir + "/resource_1.md5", System.BitConverter.ToString(System.Security.Cryptography.MD5.HashData(File.ReadAllBytes(dir + "/resource_1.zip"))).Replace("-", "").ToLower());
            using (ZipFile apk = ZipFile.Read(dir + "/app.apk"))
            {
                apk.AddFile(dir + "/resource_1.md5", "assets");
                apk.Save();
            }
            down.ClearDownloadURL();
            addPack();
            Assert.False(Download(down));
            Assert.Equal("RES_VERSION=2", File.ReadAllText(dir + "/update/checksum"));
        }
    }
}
