// The menu scene, built in code as Unity would load it: every screen on its GameObject, the
// serialized fields filled, cross references set and the inspector's handlers wired.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scene
{
    public static GameObject Root;
    public static ResourceChapter Resources;

    public static void Build()
    {
        Root = new GameObject("Scene");
        Root.SetActive(false);
        Transform root = Root.transform;
        SceneFiller.Create<ZUIManager>("ZUIManager", root);
        Resources = SceneFiller.Create<ResourceChapter>("ResourceChapter", root, new Dictionary<string, int>
        {
            { "chapterDatas", CampainLevelManager.NumberOfChapter }, { "sprIconContainer", 3 }, { "sprIconRankUnlockAircraft", 20 },
            { "spriteNewUpgradeSkills", 4 }, { "spriteNewUpgradeSkillLocks", 4 }, { "spriteIconBells", 3 },
            { "spriteAvatarPilots", 10 }
        });
        Resources.iconAircraftKinds = SpritesFor<AircraftKind>();
        Resources.iconWingManKinds = SpritesFor<WingmanKind>();
        Resources.iconDeviceKinds = SpritesFor<DeviceKind>();
        Resources.iconBoostKinds = SpritesFor<BoosterKind>();
        for (int i = 0; i < Resources.chapterDatas.Length; i++)
        {
            for (int j = 0; j < Resources.chapterDatas[i].anchorPos3D.Length; j++)
            {
                Resources.chapterDatas[i].anchorPos3D[j] = new Vector3(100 * j, 60 * (j % 3), 0);
            }
        }
        foreach (var name in new[] { "UI-ShopEnergy", "UI-Ranking", "UI-EventCarnival" })
        {
            SceneFiller.Create<Popup>(name, root).gameObject.SetActive(false);
        }
        BuildData(root);
        BuildCampaign(root);
        BuildQuests(root);
        BuildLeaderboard(root);
        BuildHangar(root);
        BuildShop(root);
        Root.SetActive(true);
    }

    /// <summary>Blank placeholder art, one sprite a kind, named after it.</summary>
    static Sprite[] SpritesFor<T>() where T : Enum
    {
        var names = Enum.GetNames(typeof(T));
        var sprites = new Sprite[names.Length];
        for (int i = 0; i < names.Length; i++) sprites[i] = Sprite.Create(names[i]);
        return sprites;
    }

    /// <summary>A GameObject under parent with T added and its fields not yet filled, so references can be set first.</summary>
    static T NewObject<T>(string name, Transform parent) where T : Component
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        return typeof(T) == typeof(RectTransform) ? gameObject.GetComponent<T>() : gameObject.AddComponent<T>();
    }

    /// <summary>A button under parent wired to onClick, as the inspector wires it.</summary>
    static void AddButton(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
    {
        SceneFiller.Create<UnityEngine.UI.Button>(name, parent).onClick.AddListener(onClick);
    }

    static partial void BuildData(Transform root);
    static partial void BuildCampaign(Transform root);
    static partial void BuildQuests(Transform root);
    static partial void BuildLeaderboard(Transform root);
    static partial void BuildHangar(Transform root);
    static partial void BuildShop(Transform root);
}
