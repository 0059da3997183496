using MoreMountains.Tools;
using UnityEngine.SceneManagement;

/// <summary>
/// Leaves the menu for another scene.
/// </summary>
public class LoadingManager : Singleton<LoadingManager>
{
    public void LoadingSceneWithAnimation(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
