using UnityEngine.UI;

/// <summary>
/// The hangar screen "UI-Upgrade": three tabs, the aircraft, wingman and device lists. Opening the
/// screen opens the last tab; a tab button shows its list and runs its manager's Open.
/// </summary>
public class UISlotUpgrade : Popup
{
	public UISelectAircraftManager uiSelectAircraftManager;
	public UISelectWingmanManager uiSelectWingmanManager;
	public UISelectDeviceManager uiSelectDeviceManager;

	/// <summary>
	/// Aircraft, wingman, device.
	/// </summary>
	public Button[] btnTabs;

	private int currentTab;

	public override void Awake()
	{
		base.Awake();
		for (int i = 0; i < btnTabs.Length; i++)
		{
			int tab = i;
			btnTabs[i].onClick.AddListener(() => OpenTab(tab));
		}
	}

	public override void Open()
	{
		base.Open();
		OpenTab(currentTab);
	}

	public void OpenTab(int tab)
	{
		currentTab = tab;
		uiSelectAircraftManager.gameObject.SetActive(tab == 0);
		uiSelectWingmanManager.gameObject.SetActive(tab == 1);
		uiSelectDeviceManager.gameObject.SetActive(tab == 2);
		switch (tab)
		{
			case 0:
				uiSelectAircraftManager.Open();
				break;
			case 1:
				uiSelectWingmanManager.Open();
				break;
			case 2:
				uiSelectDeviceManager.Open();
				break;
		}
	}
}
