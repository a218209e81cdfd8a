/*
 * Fetches images and caches them on disk. downloadImage runs a coroutine on this singleton
 * component: it downloads the image, writes the bytes to the given path and passes the texture to
 * the callback. loadLocalImage later rebuilds a texture from that saved file.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace CFramework
{
    public class ImageUtils : MonoSingleton<ImageUtils>
    {
        /// <summary>
        /// Downloads the image, saves it to path and calls back with it.
        /// </summary>
        public void downloadImage(string url, string path, Action<Texture2D> callback)
        {
            StartCoroutine(download(url, path, callback));
        }

        IEnumerator download(string url, string path, Action<Texture2D> callback)
        {
            WWW www = new WWW(url);
            // On failure it logs and stops without calling callback, so the caller gets nothing
            // back.
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                CDebug.LOG("download image failed: " + url + " " + www.error);
                yield break;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, www.bytes);
            callback(www.texture);
        }

        /// <summary>
        /// Reads an image saved by downloadImage.
        /// </summary>
        public void loadLocalImage(string path, Action<Texture2D> callback)
        {
            if (!File.Exists(path))
            {
                CDebug.LOG("no image at " + path);
                return;
            }
            // The 2x2 size is only a starting size; LoadImage resizes the texture to the decoded
            // image.
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(File.ReadAllBytes(path));
            callback(texture);
        }
    }
}
