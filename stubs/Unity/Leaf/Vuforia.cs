// Stand-in for Vuforia: cloud recognition, image targets and the camera device; the Driver plays the camera's findings.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ICloudRecoEventHandler
    {
        void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult);
    }

    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackerManager
    {
        public static TrackerManager Instance { get; } = new TrackerManager();
        readonly ObjectTracker objectTracker = new ObjectTracker();
        public T GetTracker<T>() where T : class { return objectTracker as T; }
    }

    public class ObjectTracker
    {
        public TargetFinder TargetFinder { get; } = new TargetFinder();
    }

    public class TargetFinder
    {
        public class TargetSearchResult
        {
            public string TargetName;
            public string MetaData;
        }

        // The card the camera sees (null: none), and the image target a handler enabled tracking on.
        internal string CardInView;
        internal ImageTargetBehaviour Tracked;

        // The result is tracked on gameObject's image target: found at once while the camera sees that card.
        public ImageTargetBehaviour EnableTracking(TargetSearchResult result, GameObject gameObject)
        {
            Tracked = gameObject.GetComponent<ImageTargetBehaviour>();
            Tracked.TrackableName = result.TargetName;
            if (CardInView == result.TargetName) Tracked.Report(TrackableBehaviour.Status.TRACKED);
            return Tracked;
        }

        // The camera sees card (null: none): the tracked target, while enabled, is found or lost with it.
        internal void See(string card)
        {
            CardInView = card;
            if (Tracked == null || !Tracked.isActiveAndEnabled) return;
            TrackableBehaviour.Status status = card == Tracked.TrackableName ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND;
            if (Tracked.CurrentStatus != status) Tracked.Report(status);
        }
    }

    public class CloudRecoBehaviour : MonoBehaviour
    {
        public bool CloudRecoEnabled = true;
        internal readonly List<ICloudRecoEventHandler> handlers = new List<ICloudRecoEventHandler>();
        public void RegisterEventHandler(ICloudRecoEventHandler eventHandler) { if (!handlers.Contains(eventHandler)) handlers.Add(eventHandler); }
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND, TRACKED }
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        public string TrackableName { get; internal set; }
        public Status CurrentStatus { get; private set; }

        public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler)
        {
            if (!handlers.Contains(trackableEventHandler)) handlers.Add(trackableEventHandler);
        }

        internal void Report(Status status)
        {
            Status previous = CurrentStatus;
            CurrentStatus = status;
            foreach (ITrackableEventHandler h in handlers.ToArray()) h.OnTrackableStateChanged(previous, status);
        }
    }

    public class ImageTargetBehaviour : TrackableBehaviour { }

    public class CameraDevice
    {
        public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }

        public static CameraDevice Instance { get; } = new CameraDevice();
        // The AR camera runs from the app's start until stopped; its torch only lights while it runs.
        public bool Started { get; private set; } = true;
        public bool TorchOn { get; private set; }
        public FocusMode Focus { get; private set; }

        public bool Start() { Set(true, TorchOn); return true; }
        public bool Stop() { Set(false, false); return true; }
        public bool SetFlashTorchMode(bool on) { if (on && !Started) return false; Set(Started, on); return true; }
        public bool SetFocusMode(FocusMode mode) { Focus = mode; return true; }

        // What the phone shows of it (the picture, the torch's light) is written when it changes.
        void Set(bool started, bool torch)
        {
            if (started != Started || torch != TorchOn)
                Engine.Write("camera: " + (started ? "on" : "off") + ", torch " + (torch ? "on" : "off"));
            Started = started;
            TorchOn = torch;
        }

        internal void Reset() { Started = true; TorchOn = false; Focus = FocusMode.FOCUS_MODE_NORMAL; }
    }
}
