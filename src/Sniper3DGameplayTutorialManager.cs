using UnityEngine;

/// <summary>
/// Shows one gameplay tutorial hint at a time.
/// </summary>
public class Sniper3DGameplayTutorialManager : MonoBehaviour
{
    public GameObject dragHint;
    public GameObject zoomButtonHint;
    public GameObject zoomScopeHint;
    public GameObject eliminationHint;

    public void ForceDrag()
    {
        showHint(dragHint);
    }

    public void ForceZoomButton()
    {
        showHint(zoomButtonHint);
    }

    public void ForceZoomScope()
    {
        showHint(zoomScopeHint);
    }

    public void ForceElimination()
    {
        showHint(eliminationHint);
    }

    public void DisableAll()
    {
        showHint(null);
    }

    /// <summary>
    /// Activates only the given hint and hides the other three. Null, or any other object, hides
    /// all four.
    /// </summary>
    private void showHint(GameObject hint)
    {
        dragHint.SetActive(hint == dragHint);
        zoomButtonHint.SetActive(hint == zoomButtonHint);
        zoomScopeHint.SetActive(hint == zoomScopeHint);
        eliminationHint.SetActive(hint == eliminationHint);
    }
}
