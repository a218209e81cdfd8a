/*
 * Gets one asset bundle and hands it to onLoaded, either from the network or from a saved file.
 * LoadAssetBundle runs the download as a coroutine on the ImageUtils singleton's object and
 * reports progress each frame. It then writes the bytes to localPath, so LoadLocalAssetBundle can
 * load that file later. Both paths end in loaded.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace CFramework
{
    /// <summary>
    /// One asset bundle: downloaded from url and kept at localPath, or loaded from localPath.
    /// </summary>
    public class AssetBundleInstance
    {
        string localPath;

        string url;

        Action<AssetBundle> onLoaded;

        Action<float> onProgress;

        public AssetBundleInstance(string localPath, string url, Action<AssetBundle> onLoaded, Action<float> onProgress)
        {
            this.localPath = localPath;
            this.url = url;
            this.onLoaded = onLoaded;
            this.onProgress = onProgress;
        }

        public void LoadAssetBundle()
        {
            MonoSingleton<ImageUtils>.Instance().StartCoroutine(download());
        }

        /// <summary>
        /// On a download error nothing is saved and onLoaded is not called; progress reaches 1 only
        /// on success.
        /// </summary>
        IEnumerator download()
        {
            WWW www = new WWW(url);
            while (!www.isDone)
            {
                if (onProgress != null)
                {
                    onProgress(www.progress);
                }
                yield return null;
            }
            if (!string.IsNullOrEmpty(www.error))
            {
                CDebug.LOG("download asset bundle failed: " + url + " " + www.error);
                yield break;
            }
            if (onProgress != null)
            {
                onProgress(1f);
            }
            // The folder is created first, because WriteAllBytes throws if it is missing.
            Directory.CreateDirectory(Path.GetDirectoryName(localPath));
            File.WriteAllBytes(localPath, www.bytes);
            loaded(AssetBundle.LoadFromMemory(www.bytes));
        }

        public void LoadLocalAssetBundle()
        {
            loaded(AssetBundle.LoadFromFile(localPath));
        }

        /// <summary>
        /// A null bundle, from unreadable or missing data, is logged, and onLoaded is skipped.
        /// </summary>
        void loaded(AssetBundle bundle)
        {
            if (bundle == null)
            {
                CDebug.LOG("no asset bundle at " + localPath);
                return;
            }
            onLoaded(bundle);
            // The instantiated model stays; the bundle is freed so it can be loaded again.
            bundle.Unload(false);
        }
    }
}
