/*
 * Shows a page's content only near the current page: the first RecyleItem call clones the content
 * prefab under this object, and every call activates it only when index is within one of
 * currentIndex.
 */
using UnityEngine;

public class SSItemPool : MonoBehaviour
{
    public GameObject content;
    public int index;

    private GameObject contentInstance;

    public void RecyleItem(int currentIndex)
    {
        if (contentInstance == null)
        {
            contentInstance = Instantiate(content, transform);

            // With currentIndex 5 the window is 4 to 6, so pages 4, 5 and 6 stay active.
            int firstActiveIndex = currentIndex - 1;
            int lastActiveIndex = currentIndex + 1;

            if (index < firstActiveIndex || index > lastActiveIndex)
            {
                contentInstance.SetActive(false);
            }
            else
            {
                contentInstance.SetActive(true);
            }
        }
        else
        {
            int firstActiveIndex = currentIndex - 1;
            int lastActiveIndex = currentIndex + 1;

            if (index < firstActiveIndex || index > lastActiveIndex)
            {
                contentInstance.SetActive(false);
            }
            else
            {
                contentInstance.SetActive(true);
            }
        }
    }
}
