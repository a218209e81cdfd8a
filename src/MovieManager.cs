using UnityEngine;

public class MovieManager : CFramework.MonoSingleton<MovieManager>
{
    /// <summary>
    /// 视频组建
    /// </summary>
    [HideInInspector]
    public MediaPlayerCtrl mpc;
    /// <summary>
    /// 用于播放视频的平面
    /// </summary>
    GameObject videoPlane;
    /// <summary>
    /// 之前的碎片材质
    /// </summary>
    Texture texture;

    void Start()
    {
        mpc = CFramework.MonoSingleton<GameObjectManager>.Instance().videoPlane.GetComponent<MediaPlayerCtrl>();
    }
    /// <summary>
    /// 播放视频
    /// </summary>
    public void playMovie(string url)
    {
        CFramework.CDebug.LOG("playMovie" + url);
        videoPlane = CFramework.MonoSingleton<GameObjectManager>.Instance().videoPlane;
        // Added once: the handler from an earlier call is taken off first.
        mpc.OnReady -= onReadyState;
        mpc.OnReady += onReadyState;
        // Saves the surface's picture before loading so stopMovie can put it back. stopMovie
        // relies on playMovie having run first, since it uses this texture and videoPlane.
        texture = videoPlane.GetComponent<MeshRenderer>().material.mainTexture;
        mpc.Load(url);
    }
    /// <summary>
    /// 停止视频播放
    /// </summary>
    public void stopMovie()
    {
        videoPlane.SetActive(false);
        mpc.UnLoad();
        mpc.Stop();
        videoPlane.GetComponent<MeshRenderer>().material.mainTexture = texture;
    }
    /// <summary>
    /// 视频是否加载成功
    /// </summary>
    private void onReadyState()
    {
        // The plane stays hidden until the player reports ready; only then is the scan manager
        // notified.
        videoPlane.SetActive(true);
        CFramework.NotificationCenter.DefaultCenter().PostNotification(GetComponent<VuforiaScanManager>(), "onVideoReadyState");
    }
}
