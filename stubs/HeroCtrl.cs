// Stand-in for the third-party HeroCtrl character controller of the robot: only its animator switch.
using UnityEngine;

public class HeroCtrl : MonoBehaviour
{
    public Animator animator;
    public Animator pickUpAnimator;

    public void SetPickUpAnimValue(bool value) => pickUpAnimator.SetBool("pickUp", value);

    public void ChangeAnimator()
    {
        pickUpAnimator.enabled = false;
        animator.enabled = true;
    }
}
