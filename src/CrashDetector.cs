/*
 * Logs every collision this object's collider receives and reports a crash to the LevelManager
 * when the other object is tagged Decor; trigger contacts are ignored.
 */
using UnityEngine;

[System.Serializable]
public class CrashDetector : MonoBehaviour
{
    public LevelManager levelmanager;

    public virtual void OnTriggerEnter (Collider other)
    {
        
    }

    public virtual void OnCollisionEnter (Collision collision)
    {
        Debug.Log("ok");
        if (collision.transform.gameObject.tag == "Decor")
            levelmanager.crashed();
    }
}
