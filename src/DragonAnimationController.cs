/*
 * Once more than a second of frame time builds up, picks a random Animator ID from 1 to 3 for the
 * centred or unindexed dragon, else 0; a purchase delays the next pick.
 */
using UnityEngine;

public class DragonAnimationController : MonoBehaviour
{
    public Animator anim;
    private float timer;
    public int index;

    public ScrollRectSnapStatic scrollSnap;

    void SetAnimationID()
    {
		anim.SetBool("dragonPurchased", false);
        if (scrollSnap.CurrentItemNum == index || index == -1)
        {
            timer = 0;
            int id = Random.Range(1, 4);
            anim.SetInteger("ID", id);
        }
        else
        {
            // The timer is not reset here, so this check repeats every frame until the item is
            // centred.
            anim.SetInteger("ID", 0);
        }

    }
	public void DragonPurchased()
    {
        // Starting at -2 means three seconds pass before the next pick clears the purchase flag.
        timer = -2.0f;
		anim.SetBool("dragonPurchased", true);
    }
    void Update()
    {
        if ((timer += Time.deltaTime) > 1.0f)
        {
            SetAnimationID();
        }

    }
}
