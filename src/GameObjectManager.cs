using UnityEngine;

/// <summary>
/// Holds the camera scene's video plane for MovieManager.
/// </summary>
public class GameObjectManager : CFramework.MonoSingleton<GameObjectManager>
{
	public GameObject videoPlane;
}
