/*
 * Keeps loaded Unity assets alive by reference counting, keyed by name. Two kinds of AssetRef are
 * defined: one holds an object directly and counts its own references, the other forwards every
 * count and lookup by name to an AssetBundleMgr. AssetCacherImpl is a name-to-AssetRef registry.
 * It adds exactly one reference on Register and gives that reference back on Release, either for
 * one name or for all entries at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Welvavex.Base.Util;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Base.Res.Imple
{
    /// <summary>
    /// Reference for an asset not loaded from a bundle: the object and its count live here, so no
    /// manager is involved.
    /// </summary>
    public class AssetRefForNoneBundle : AssetRef
    {
        protected string name;
        protected UnityEngine.Object asset;
        /// <summary>
        /// Starts at 0, so the first AddRef (normally from AssetCacherImpl.Register) brings it to
        /// 1.
        /// </summary>
        int count;

        internal AssetRefForNoneBundle(UnityEngine.Object aAsset, string aName)
        {
            asset = aAsset;
            name = aName;
            count = 0;
        }

        public override string Name { get { return name; } }
        public override UnityEngine.Object Asset { get { return asset; } }

        public override void AddRef()
        {
            ++count;
        }

        public override int GetAssetCount()
        {
            return count;
        }

        /// <summary>
        /// Drops the object once the count falls to 0 or below. For example, Register gives 1 and
        /// Release gives 0, so asset becomes null and IsAlive turns false. Extra releases push the
        /// count negative, and the asset is still null.
        /// </summary>
        public override void Release()
        {
            --count;
            if (count > 0)
            {
                return;
            }
            asset = null;
        }

        /// <summary>
        /// Compares only the two arguments by Name and ignores this instance; a null on either side
        /// gives false.
        /// </summary>
        public override Boolean IsSame(AssetRef ar0, AssetRef ar1)
        {
            if (ar0 == null || ar1 == null) return false;
            return ar0.Name == ar1.Name;
        }

        public override Boolean IsAlive()
        {
            return asset != null;
        }
    }

    /// <summary>
    /// Holds only a name. The object, the count and liveness are all read from the owning
    /// AssetBundleMgr on each call, so this reference carries no state of its own.
    /// </summary>
    public class AssetRefImpl : AssetRef
    {
        protected string name;
        protected AssetBundleMgr owner;

        internal AssetRefImpl(AssetBundleMgr owner, string name)
        {
            this.owner = owner;
            this.name = name;
        }

        public override string Name
        {
            get { return name; }
        }
        public override UnityEngine.Object Asset
        {
            get
            {
                return owner._GetAssetObj(name);
            }
        }
        public override void AddRef()
        {
            owner.AddAssetRef(name);
        }
        public override int GetAssetCount()
        {
            return owner._GetAssetCount(name);
        }
        public override void Release()
        {
            owner.SubAssetRef(name);
        }

        public override Boolean IsSame(AssetRef ar0, AssetRef ar1)
        {
            if(ar0==null||ar1 == null) return false;
            return ar0.Name == ar1.Name;
        }

        public override Boolean IsAlive()
        {
            return owner.IsAssetAlive(name);
        }
    }

    public class AssetCacherImpl : IAssetCacher
    {
        /// <summary>
        /// Each registered name holds one reference taken in Register; removing an entry must go
        /// with a Release of that reference.
        /// </summary>
        Dictionary<string, AssetRef> assetRefs = new Dictionary<string, AssetRef>();

        public AssetCacherImpl()
        {

        }

        public void Register(string name, AssetRef asset)
        {
            if (asset == null)
            {
                Logger.LogError("error! AssetCacherImpl.Register invalid asset[" + name + "]");
                return;
            }
            if (assetRefs.ContainsKey(name))
            {
                Logger.LogError("error! duplicated resource [" + name + "]");
                return;
            }
            // Takes the cache's own reference before storing, so the asset stays alive while it is
            // cached; rejected null or duplicate registrations take none.
            asset.AddRef();
            this.assetRefs.Add(name, asset);
        }

        public void Release(string name = null)
        {
            // clear all
            if (name == null)
            {
                // A null name means release every entry: each one gives back its reference and
                // then the map is emptied.
                foreach (AssetRef ar in assetRefs.Values)
                {
                    if (ar == null) continue;
                    ar.Release();
                }
                assetRefs.Clear();
                return;
            }
            
            // clear single
            if (!assetRefs.ContainsKey(name))
            {
                Logger.LogWarning("warning! not found [" + name + "] when AssetCacher.Release()");
                return;
            }
            AssetRef single = assetRefs[name];
            // A null stored value is logged and left in the map, with nothing released.
            if (single == null)
            {
                Logger.LogWarning("warning! resource[" + name + "] = null, when AssetCacher.Release()!");
                return;
            }
            single.Release();
            assetRefs.Remove(name);
        }
    }
}
