using UnityEngine;

/// <summary>
/// A horizontal carousel of itemCount items, itemWidth apart: a swipe moves the content, which
/// then settles on the nearest item.
/// </summary>
public class ScrollRectSnapStatic : MonoBehaviour
{
    public Transform content;
    public float itemWidth;
    public int itemCount;

    public int CurrentItemNum
    {
        get { return Mathf.Clamp(Mathf.RoundToInt(-content.localPosition.x / itemWidth), 0, itemCount - 1); }
    }

    public void OnSwipe(float deltaX)
    {
        content.localPosition += Vector3.right * deltaX;
    }

    void Update()
    {
        Vector3 position = content.localPosition;
        position.x = Mathf.Lerp(position.x, -CurrentItemNum * itemWidth, 10f * Time.deltaTime);
        content.localPosition = position;
    }
}
