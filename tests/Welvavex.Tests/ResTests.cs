using System.Collections.Generic;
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

        [Fact]
        public void AFileAskedForAgainFromItsFinishListenerIsLoadedAgain()
        {
            ResMgr mgr = new ResMgr();
            mgr.CacheMgr.Start();
            List<WWW> answers = new List<WWW>();
            // The file is missing: the listener retries once after the error.
            mgr.Loader.AddWWWFileDownloadTask("missing.txt", (name, www) =>
            {
                answers.Add(www);
                mgr.Loader.AddWWWFileDownloadTask(name, (again, retried) => answers.Add(retried));
            });
            mgr.Loader.Update();
            mgr.Loader.Update();

            Assert.Equal(2, answers.Count);
            Assert.NotNull(answers[0].error);
            Assert.NotSame(answers[0], answers[1]);
        }
    }
}
