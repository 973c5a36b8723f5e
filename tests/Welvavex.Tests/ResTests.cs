using UnityEngine;
using Welvavex.Base.Res;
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
    }
}
