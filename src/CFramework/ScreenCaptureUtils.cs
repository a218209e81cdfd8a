using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace CFramework
{
    public class ScreenCaptureUtils : MonoSingleton<ScreenCaptureUtils>
    {
        public delegate void OnFinish(string filename, bool result);

        /// <summary>
        /// Captures the screen at the end of the frame into a file under persistentDataPath and
        /// calls back with its name, relative to that folder.
        /// </summary>
        public void CaptureScreen(OnFinish callback)
        {
            StartCoroutine(capture(callback));
        }

        IEnumerator capture(OnFinish callback)
        {
            yield return new WaitForEndOfFrame();
            string filename = "screenshot" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png";
            string path = Application.persistentDataPath + "/" + filename;
            ScreenCapture.CaptureScreenshot(filename);
            // The file is written after the frame; wait for it a little.
            float time = 0;
            while (!File.Exists(path) && time < 3f)
            {
                time += Time.deltaTime;
                yield return null;
            }
            callback(filename, File.Exists(path));
        }
    }
}
