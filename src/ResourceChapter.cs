/*
 * Holds, as a persistent singleton, the sprites and per-chapter layout data that the chapter and
 * aircraft screens read. Each ChapterData entry pairs a background sprite with one anchor position
 * per level. It also applies them to a given Image or RectTransform. The icon arrays are looked up
 * by index, such as the aircraft kind's integer value.
 */
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class ResourceChapter : PersistentHumbleSingleton<ResourceChapter>
{
    public Sprite sprUnlockLevel;
    public Sprite sprLockLevel;

    [ToggleGroup("resources", "Resources")]
    public bool resources;

    [ToggleGroup("resources")]
    public ChapterData[] chapterDatas;

    [System.Serializable]
    public class ChapterData
    {
        public Sprite avatarBackground;
        /// <summary>
        /// Defaults to one anchor per level in a chapter; ItemChapterWrap reads it up to its own
        /// button count, so serialized data must be at least that long.
        /// </summary>
        public Vector3[] anchorPos3D = new Vector3[CampainLevelManager.NumberOfLevelInChapter];

        public void SetupAnchorPosition3D(RectTransform rect, int index)
        {
            rect.anchoredPosition3D = anchorPos3D[index];
        }

        public void SetupAvatarBackground(Image image)
        {
            image.sprite = avatarBackground;
            image.SetNativeSize();
            // Resets to the sprite's native size, then scales it by 2.6 on both axes.
            image.rectTransform.sizeDelta *= 2.6f;
        }
    }
    
    [Header("Resources Icon Reward")]
	
	public Sprite sprIconAircraftModuleRandom;
	public Sprite sprIconWingmanModuleRandom;
	public Sprite sprIconDeviceModuleRandom;
	public Sprite sprIconBoostKindRandom;
	public Sprite sprIconAircraftDefault;
	public Sprite sprIconWingmanDefault;
	public Sprite sprIconDeviceDefault;
	public Sprite sprIconGoldenAircraftModule;
	public Sprite sprIconGoldenWingmanModule;
	public Sprite sprIconGoldenDeviceModule;
	public Sprite sprIconMoney;
	public Sprite sprIconGem;
	public Sprite sprIconNewMoney;
	public Sprite sprIconNewGem;
	public Sprite sprIconHonorPoint;
	public Sprite sprIconQuestPoint;
	public Sprite sprIconEnergy;
	public Sprite sprIconEnergyGold;
	
	public Sprite[] sprIconContainer;
	

	/// <summary>
	/// Indexed by the integer value of AircraftKind in ItemSlotAircraft, so its order must follow
	/// the enum.
	/// </summary>
	public Sprite[] iconAircraftKinds;
	public Sprite[] iconWingManKinds;
	public Sprite[] iconDeviceKinds;
	public Sprite[] iconBoostKinds;
	

	[Header("Resources UI Unlock Rank Aircraft")] public Sprite[] sprIconRankUnlockAircraft;

	public Sprite spriteLockNewUpgradeSkill;

	public Sprite[] spriteNewUpgradeSkills;
	public Sprite[] spriteNewUpgradeSkillLocks;
	public Sprite[] spriteIconBells;
	public Sprite[] spriteAvatarPilots;
	
	
	
	private const string Icon_Path =
		"Assets/VelviBex/UI/Sprites Small/item reward/";

	private const string Icon_Path_Boost = "Assets/VelviBex/UI/Sprites/Mission/";
}
