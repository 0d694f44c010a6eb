using UnityEngine;

public class SpecialGunAnimScript : MonoBehaviour
{
    public enum GunState { Fire, Stop, Reload }

    public void playAnim(GunState state)
    {
        // Plays the state named like the enum member. It needs an Animator on this object.
        GetComponent<Animator>().Play(state.ToString());
    }
}
