/*
 * Spins the object without stopping around one of its own axes, at speed degrees per second. Start
 * picks the axis from the first ticked flag, and invert reverses the spin.
 */
using UnityEngine;

public class RotationAroundAnimation : MonoBehaviour
{
    public bool invert;
    public bool aroundX = true;
    public bool aroundY;
    public bool aroundZ;

    public bool pingPong;

    public float speed = 10;
    /// <summary>
    /// This starts as left, so with no flag ticked the object spins around negative X.
    /// </summary>
    Vector3 direction = Vector3.left;

    // Start is called before the first frame update
    void Start()
    {
        if (aroundX)
        {
            if (invert)
            {
                direction = Vector3.left;
            }
            else
            {
                direction = Vector3.right;
            }
        }
        else if (aroundY)
        {
            if (invert)
            {
                direction = Vector3.down;
            }
            else
            {
                direction = Vector3.up;
            }
        }
        else if (aroundZ)
        {
            if (invert)
            {
                direction = Vector3.back;
            }
            else
            {
                direction = Vector3.forward;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the rate the same at any frame rate. For example, speed 10
        // turns the object 10 degrees each second, in local space.
        transform.Rotate(direction, Time.deltaTime * speed);
    }
}
