using UnityEngine;

/// <summary>
/// A firing-range target, parent of the colliders tagged DummyHead and DummyBase.
/// </summary>
public class FiringRangeDummy : MonoBehaviour
{
    /// <summary>
    /// Tips the dummy over; a hit on the head also shows the head-shot label.
    /// </summary>
    public void OnHit(string tag)
    {
        LeanTween.rotateLocal(gameObject, new Vector3(-90f, 0f, 0f), 0.3f);
        if (tag.Equals("DummyHead"))
        {
            FindObjectOfType<HudScript>().ShowHeadShot();
        }
    }
}
