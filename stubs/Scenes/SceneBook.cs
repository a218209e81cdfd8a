// Stands in for the build's scene list: registers every scene and prefab the scripts load.
public static class SceneBook
{
    public static void RegisterAll()
    {
        LaunchScene.Register();
        CalmezoScene.Register();
        GryoScene.Register();
        Prefabs.Register();
    }
}
