using UnityEngine;
using System.Collections;

public class CameraFade : MonoBehaviour
{
    public float fadeTime = 1f;
    /// <summary>
    /// Opacity of the black overlay in front of the camera.
    /// </summary>
    public float alpha;

    /// <summary>
    /// Fades the view in from black.
    /// </summary>
    public void Fade()
    {
        alpha = 1f;
        StartCoroutine(fadeIn());
    }

    IEnumerator fadeIn()
    {
        while (alpha > 0)
        {
            alpha = Mathf.Clamp(alpha - Time.deltaTime / fadeTime, 0f, 1f);
            yield return null;
        }
    }
}
