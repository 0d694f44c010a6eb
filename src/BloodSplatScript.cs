using UnityEngine;

public class BloodSplatScript : MonoBehaviour
{
    private const float SPLAT_TIME = 0.5f;

    /// <summary>
    /// Shows the splat and hides it again after a moment.
    /// </summary>
    public void playSplat()
    {
        gameObject.SetActive(true);
        Invoke("hideSplat", SPLAT_TIME);
    }

    void hideSplat()
    {
        gameObject.SetActive(false);
    }
}
