using UnityEngine;

/// <summary>
/// Sits on a gun's muzzle, where the kill-shot bullet leaves.
/// </summary>
public class Sniper3DCannonEmitPoint : MonoBehaviour
{
    public void SetCannonEmitPoint()
    {
        FindObjectOfType<MouseLook>().killShotBullet.transform.position = transform.position;
    }
}
