// Stands in for ZUI (the menu/popup manager): popups opened onto a stack, Back closes the top one.
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;

public class Popup : MonoBehaviour
{
    public virtual void Awake() { }

    /// <summary>Shows the popup.</summary>
    public virtual void Open() { gameObject.SetActive(true); }
}

public class ZUIManager : Singleton<ZUIManager>
{
    /// <summary>Whether the escape key goes back (turned off during animations).</summary>
    public bool EscIsBack = true;

    readonly List<Popup> activePopups = new List<Popup>();

    /// <summary>The popup opened last and not yet closed.</summary>
    public Popup CurActivePopup => activePopups.Count > 0 ? activePopups[activePopups.Count - 1] : null;

    public void OpenPopup(Popup popup)
    {
        activePopups.Remove(popup);
        activePopups.Add(popup);
        popup.gameObject.SetActive(true);
        popup.Open();
    }

    /// <summary>Opens the popup whose GameObject has this name, inactive ones included.</summary>
    public void OpenPopup(string name) => OpenPopup(System.Array.Find(FindObjectsOfType<Popup>(true), p => p.gameObject.name == name));

    /// <summary>Closes the current popup; the one opened before it becomes current.</summary>
    public void Back()
    {
        if (activePopups.Count == 0) return;
        var popup = CurActivePopup;
        activePopups.Remove(popup);
        popup.gameObject.SetActive(false);
    }
}
