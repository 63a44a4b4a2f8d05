using UnityEngine;

public class StarterPAckDragonAnimaController : MonoBehaviour
{
    public Animator anim;
    // Use this for initialization
    void Start()
    {
        // Pins ID to 0 so this pet holds its default pose.
        anim.SetInteger("ID", 0);

    }
}
