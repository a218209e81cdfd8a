// Stand-in for the MediaPlayerCtrl video plug-in (and its copy MediaPlayerCtrlCopy): a player whose state moves over frames.
using UnityEngine;

public abstract class MediaPlayerCtrlBase<T> : MonoBehaviour where T : MediaPlayerCtrlBase<T>
{
    public enum MEDIAPLAYER_STATE { NOT_READY, READY, PLAYING, PAUSED, STOPPED, ERROR }
    public delegate void VideoReady();

    public static T _instance;
    public MEDIAPLAYER_STATE m_CurrentState = MEDIAPLAYER_STATE.NOT_READY;
    public string m_strFileName;
    public VideoReady OnReady;
    int loadId;

    protected void Awake() { _instance = (T)this; }

    public MEDIAPLAYER_STATE GetCurrentState() { return m_CurrentState; }

    // The video opens a few frames later (READY, OnReady), then plays on its own; null unloads.
    public void Load(string strFileName)
    {
        if (string.IsNullOrEmpty(strFileName)) { UnLoad(); return; }
        m_strFileName = strFileName;
        m_CurrentState = MEDIAPLAYER_STATE.NOT_READY;
        int id = ++loadId;
        After(3, id, () =>
        {
            m_CurrentState = MEDIAPLAYER_STATE.READY;
            if (OnReady != null) OnReady();
            After(1, id, () => { if (m_CurrentState == MEDIAPLAYER_STATE.READY) m_CurrentState = MEDIAPLAYER_STATE.PLAYING; });
        });
    }

    void After(int frames, int id, System.Action a)
    {
        Engine.Post(() =>
        {
            if (this == null || id != loadId) return;
            if (frames > 1) After(frames - 1, id, a); else a();
        });
    }

    public void UnLoad() { loadId++; m_strFileName = null; m_CurrentState = MEDIAPLAYER_STATE.NOT_READY; }

    public void Pause() { if (m_CurrentState == MEDIAPLAYER_STATE.PLAYING) m_CurrentState = MEDIAPLAYER_STATE.PAUSED; }

    public void Stop() { if (m_strFileName == null) return; loadId++; m_CurrentState = MEDIAPLAYER_STATE.STOPPED; }

    // No sound is played here.
    public void SetVolume(float fVolume) { }
}

public class MediaPlayerCtrl : MediaPlayerCtrlBase<MediaPlayerCtrl> { }

public class MediaPlayerCtrlCopy : MediaPlayerCtrlBase<MediaPlayerCtrlCopy> { }
