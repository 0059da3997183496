using MoreMountains.Tools;
using UnityEngine.UI;

/// <summary>
/// Points the tutorial's hand at buttons picked at run time.
/// </summary>
public class TutorialSystem : Singleton<TutorialSystem>
{
    /// <summary>
    /// The button the tutorial points at now.
    /// </summary>
    public Button TargetDynamic;

    public void ForceChangeTargetDynamic(Button target)
    {
        TargetDynamic = target;
    }
}
