/*
 * Shows and hides the HUD pieces the scene wires in. Head-shot and distance-shot labels show for
 * one second through a coroutine. The warning and dialog toggle on request. The scope overlay
 * recoils through LeanTween, and the targets text shows LMC's remaining count.
 */
using UnityEngine;
using System.Collections;

public class HudScript : MonoBehaviour
{
    private const float LABEL_TIME = 1f;
    private const float RECOIL_KICK = 1.1f;

    public GameObject aim;
    public GameObject zoomScope;
    public GameObject gameItems;
    public GameObject hudItems;
    public GameObject TutorialPanel;
    public Transform BreatherBar;
    public GameObject headShotLabel;
    public GameObject distanceShotLabel;
    public GameObject civilianWarning;
    public GameObject missionDetailDialog;
    public GameObject sloMoButton;
    public TextMesh targetsText;
    private Vector3 scopeScale;

    void Start()
    {
        // Captured once in Start as the rest size that RecoilScope returns the scope to.
        scopeScale = zoomScope.transform.localScale;
    }

    public void ShowHeadShot()
    {
        StartCoroutine(showLabel(headShotLabel));
    }

    public void ShowDistanceShot()
    {
        StartCoroutine(showLabel(distanceShotLabel));
    }

    IEnumerator showLabel(GameObject label)
    {
        label.SetActive(true);
        yield return new WaitForSeconds(LABEL_TIME);
        label.SetActive(false);
    }

    public void ShowCivilianWarning(bool show)
    {
        civilianWarning.SetActive(show);
    }

    public void ShowMissionDetailDialog(bool show)
    {
        missionDetailDialog.SetActive(show);
    }

    /// <summary>
    /// Kicks the scope overlay up in size and lets it settle back.
    /// </summary>
    public void RecoilScope()
    {
        // Cancelling first stops an earlier settle tween from competing. For example, a rest scale
        // of 1 jumps to 1.1 and eases back to 1 over 0.3 seconds.
        LeanTween.cancel(zoomScope);
        zoomScope.transform.localScale = scopeScale * RECOIL_KICK;
        LeanTween.scale(zoomScope, scopeScale, 0.3f);
    }

    /// <summary>
    /// Writes the targets left into the HUD's text.
    /// </summary>
    public void updateHUD()
    {
        targetsText.text = LMC.g_enemyUnitsRemaining.ToString();
    }

    public void AllowSloMo()
    {
        sloMoButton.SetActive(true);
    }
}
