using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;

/// <summary>
/// Reward items flying up from where they were earned. Each item is a pooled child named after its
/// type: active while it flies, back in the pool (inactive) after FlyTime, reused by the next spawn.
/// </summary>
public class AnimationSpawnItemUI : Singleton<AnimationSpawnItemUI>
{
    public enum TypeItem
    {
        ItemGold,
        ItemGem,
        ItemBell,
        ItemEnergy,
    }

    private const float FlyTime = 1f;

    private readonly List<GameObject> pool = new List<GameObject>();

    public void PoolItem(TypeItem type, Vector3 position)
    {
        GameObject item = pool.Find(x => !x.activeSelf && x.name == type.ToString());
        if (item == null)
        {
            item = new GameObject(type.ToString());
            item.transform.SetParent(transform);
            pool.Add(item);
        }
        item.transform.position = position;
        item.SetActive(true);
        StartCoroutine(BackToPool(item));
    }

    private IEnumerator BackToPool(GameObject item)
    {
        yield return new WaitForSeconds(FlyTime);
        item.SetActive(false);
    }
}
