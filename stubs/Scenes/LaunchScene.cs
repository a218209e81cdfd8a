// Stands in for scene "0_Launch", where Unity idles while the native app shows its own screens.
using UnityEngine;
using UnityEngine.UI;

public static class LaunchScene
{
    public static void Register()
    {
        Engine.RegisterScene("0_Launch", Make);
    }

    static void Make()
    {
        Build.Add<SceneManagerScript>("SceneManager");

        YXUnityAPI api = Build.Add<YXUnityAPI>("YXUnityAPI");
        api.text = Build.Add<Text>("Text", Build.UI("Canvas").transform).gameObject;

        Build.Add<CALMEZOScenesControl>("CALMEZOScenesControl");

        // the three intro pages and the points they slide between share one parent
        LeadPageRoot lead = Build.Add<LeadPageRoot>("LeadPageRoot");
        Transform t = lead.transform;
        lead.speed = 5f;
        lead.swapCenter = Point("SwapCenter", t, 0);
        lead.swapRight = Point("SwapRight", t, 750);
        lead.swapLeft = Point("SwapLeft", t, -750);
        lead.leadPage1 = Point("LeadPage1", t, 0).gameObject;
        lead.leadPage2 = Point("LeadPage2", t, 750).gameObject;
        lead.leadPage3 = Point("LeadPage3", t, 750).gameObject;

        TestServerInfo info = Build.Add<TestServerInfo>("TestServerInfo");
        info.compassFather = Build.UI("Compass", info.transform);
        info.distanceText = Build.Add<Text>("DistanceText", info.transform).gameObject;
        info.bg = Build.Add<RawImage>("Image", info.transform);
    }

    static Transform Point(string name, Transform parent, float x)
    {
        Transform p = Build.UI(name, parent).transform;
        p.localPosition = new Vector3(x, 0, 0);
        return p;
    }
}
