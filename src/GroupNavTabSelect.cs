using UnityEngine;

/// <summary>
/// The shop's tab bar: each tab's selected look, shown only on the open tab.
/// </summary>
public class GroupNavTabSelect : MonoBehaviour
{
    public GameObject[] tabSelecteds;

    public void OpenNavTab(int index)
    {
        for (int i = 0; i < tabSelecteds.Length; i++)
        {
            tabSelecteds[i].SetActive(i == index);
        }
    }
}
