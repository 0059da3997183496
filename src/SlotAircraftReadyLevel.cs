/*
 * Draws the ready-slot strip: a lock or unlock frame and the held aircraft icon for each of
 * SlotHandler.NumberOfSlot slots. Start draws it once with a null list, then redraws on every
 * SlotHandler.OnSlotHasNotification. The changed-slot list is ignored and all slots are redrawn.
 * Both image arrays need at least NumberOfSlot entries.
 */
using System.Collections.Generic;
using DG.Tweening;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;

public class SlotAircraftReadyLevel : MonoBehaviour
{
    public Image[] itemSlotReadys;
    public Image[] iconSlotAircrafts;
    [Header("Resources")]
    public Sprite sprSlotLock;
    public Sprite sprSlotUnlock;

    private void Start()
    {
        OnSlotHasNotification(null);
        SlotHandler.OnSlotHasNotification += OnSlotHasNotification;
    }

    private void OnDestroy()
    {
        SlotHandler.OnSlotHasNotification -= OnSlotHasNotification;
    }

    private void OnSlotHasNotification(List<int> changedSlots)
    {
        for (int index = 0; index < SlotHandler.NumberOfSlot; index++)
        {
            SlotInfo slotInfo = Singleton<SlotHandler>.Instance.GetSlot(index);
            if (slotInfo.isUnlocked)
            {
                itemSlotReadys[index].sprite = sprSlotUnlock;
            }
            else
            {
                itemSlotReadys[index].sprite = sprSlotLock;
            }

            if (slotInfo.aircraftHolding.HasValue)
            {
                // A zero-duration DOFade sets alpha at once. An empty slot is hidden by alpha 0
                // and keeps its old sprite, so the icon must be faded back in when a plane
                // returns.
                iconSlotAircrafts[index].DOFade(1, 0);
                iconSlotAircrafts[index].sprite =
                    PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[
                        (int) slotInfo.aircraftHolding.Value];
                iconSlotAircrafts[index].SetNativeSize();
                // Doubles the native size, for example 50x40 becomes 100x40 by 80.
                iconSlotAircrafts[index].rectTransform.sizeDelta *= 2f;
            }
            else
            {
                iconSlotAircrafts[index].DOFade(0, 0);
            }
        }
    }
}
