using UnityEngine;
using System.Collections;

public class Methods
{
    public static int calculateSum(int[] values)
    {
        int sum = 0;
        foreach (int value in values)
            sum += value;
        return sum;
    }

    /// <summary>
    /// A whole number from min to max, both included.
    /// </summary>
    public static int getRandomNumber(int min, int max)
    {
        return Random.Range(min, max + 1);
    }

    public static void playSound(AudioSource source)
    {
        if (source != null)
            source.Play();
    }

    public static void playPoolSound(GameObject soundObject)
    {
        if (soundObject != null)
            playSound(soundObject.GetComponent<AudioSource>());
    }

    public static bool isPaused()
    {
        return Time.timeScale == 0;
    }

    /// <summary>
    /// Yielded by a coroutine to wait while the game is paused.
    /// </summary>
    public static Coroutine _sync(MonoBehaviour behaviour)
    {
        return behaviour.StartCoroutine(waitWhilePaused());
    }

    private static IEnumerator waitWhilePaused()
    {
        while (isPaused())
            yield return null;
    }
}
