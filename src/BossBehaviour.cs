using UnityEngine;

public class BossBehaviour : MonoBehaviour
{
    public bool IsBoss;

    /// <summary>
    /// Stops the boss's Animator for the kill-shot camera.
    /// </summary>
    public void HaltAnim()
    {
        GetComponentInChildren<Animator>().enabled = false;
    }
}
