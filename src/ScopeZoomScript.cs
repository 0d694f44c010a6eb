using UnityEngine;

/// <summary>
/// The scope's zoom slider, turned about its z axis between lowZRot and topZRot.
/// </summary>
public class ScopeZoomScript : MonoBehaviour
{
    public float rotTol = 1f;
    public float lowZRot = 0f;
    public float topZRot = 90f;

    /// <summary>
    /// Maps the slider's z rotation onto MouseLook's zoomLevel, from 0 at lowZRot to 1 at topZRot.
    /// </summary>
    public void UpdateZoomLevel()
    {
        float zRot = transform.localRotation.eulerAngles.z;
        FindObjectOfType<MouseLook>().zoomLevel = Mathf.Clamp((zRot - lowZRot) / (topZRot - lowZRot), 0f, 1f);
    }
}
