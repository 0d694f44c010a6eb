using UnityEngine;

public class ModelAnimatorScript : MonoBehaviour
{
    public Animator getAnimator
    {
        get
        {
            return GetComponent<Animator>();
        }
    }

    public void playAnim(ANIMSTATES.Infantry state)
    {
        // Plays the animator state named exactly like the enum member.
        getAnimator.Play(state.ToString());
    }
}
