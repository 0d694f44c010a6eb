using UnityEngine;

public class PoolHandler : MonoBehaviour
{
    public static PoolHandler Instance;

    public GameObject bulletExplode;
    public GameObject bulletHit;
    public GameObject shell;
    /// <summary>
    /// One muzzle fire effect for each of the four kinds of gun.
    /// </summary>
    public GameObject[] fireEffects = new GameObject[0];
    public BloodSplatScript bloodSplat;

    void Awake()
    {
        Instance = this;
    }

    public void spawnShell(Vector3 pos)
    {
        Instantiate(shell, pos, Quaternion.identity);
    }

    public void spawnFireEffect(Vector3 pos, Vector3 eulerAngles, int kind)
    {
        Instantiate(fireEffects[kind], pos, Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z));
    }

    /// <summary>
    /// An inactive blood splat at pos.
    /// </summary>
    public BloodSplatScript CreateSplat(Vector3 pos)
    {
        BloodSplatScript splat = (BloodSplatScript)Instantiate(bloodSplat, pos, Quaternion.identity);
        splat.gameObject.SetActive(false);
        return splat;
    }

    public void showSplat(Vector3 pos)
    {
        BloodSplatScript splat = CreateSplat(pos);
        splat.gameObject.SetActive(true);
        splat.playSplat();
    }
}
