/*
 * Builds AssetBundleInstance objects through one shared factory, created by Singleton's Instance
 * through the private constructor.
 */
using System;
using UnityEngine;

namespace CFramework
{
    public class AssetBundleFactory : Singleton<AssetBundleFactory>
    {
        private AssetBundleFactory()
        {
        }

        public AssetBundleInstance CreateInstance(string localPath, string url, Action<AssetBundle> onLoaded, Action<float> onProgress)
        {
            return new AssetBundleInstance(localPath, url, onLoaded, onProgress);
        }
    }
}
