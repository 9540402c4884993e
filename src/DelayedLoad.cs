/*
 * Waits three seconds after the scene starts, then loads the scene named by
 * GameManager.levelToLoad rather than its own levelToLoad field.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DelayedLoad : MonoBehaviour
{
    public string levelToLoad;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(3);
        Application.LoadLevel(GameManager.levelToLoad);
    }
}
