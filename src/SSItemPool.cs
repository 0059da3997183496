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

    private GameObject tempContent;

    public void RecyleItem(int currentIndex)
    {
        if (tempContent == null)
        {
            tempContent = Instantiate(content, transform);

            // With currentIndex 5 the window is 4 to 6, so pages 4, 5 and 6 stay active.
            int tempIndexMin = currentIndex - 1;
            int tempIndexMax = currentIndex + 1;

            if (index < tempIndexMin || index > tempIndexMax)
            {
                tempContent.SetActive(false);
            }
            else
            {
                tempContent.SetActive(true);
            }
        }
        else
        {
            int tempIndexMin = currentIndex - 1;
            int tempIndexMax = currentIndex + 1;

            if (index < tempIndexMin || index > tempIndexMax)
            {
                tempContent.SetActive(false);
            }
            else
            {
                tempContent.SetActive(true);
            }
        }
    }
}
