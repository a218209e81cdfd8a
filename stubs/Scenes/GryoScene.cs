// Stands in for scene "GRYO", the camera with pendants.
using UnityEngine;
using UnityEngine.UI;

public static class GryoScene
{
    public static void Register()
    {
        Engine.RegisterScene("GRYO", Make);
    }

    static void Make()
    {
        Build.Add<SceneManagerScript>("SceneManager");

        GameObject cam = Build.Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();

        // the pendant UI puts its models under this root
        Build.Make("modelRoot");

        YXUnityAPI api = Build.Add<YXUnityAPI>("YXUnityAPI");
        api.text = Build.Add<Text>("Text", Build.UI("Canvas").transform).gameObject;

        // the video plane stays hidden until its video is ready
        GameObject plane = Build.Make("VideoPlane", null, false);
        plane.AddComponent<MeshRenderer>();
        plane.AddComponent<MediaPlayerCtrl>();

        GameObject movie = Build.Make("MovieManager");
        movie.AddComponent<MovieManager>();
        movie.AddComponent<VuforiaScanManager>();
        movie.AddComponent<GameObjectManager>().videoPlane = plane;

        Build.Add<UnityNativeManager>("UnityNativeManager");
    }
}
