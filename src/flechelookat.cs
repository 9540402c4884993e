/*
 * Each frame, rotates this object to face the object named ZoneFin, searching for it by name and
 * doing nothing while none exists.
 */
using UnityEngine;

[System.Serializable]
public class flechelookat : MonoBehaviour
{
    public virtual void Start()
    {
       
    }

    public virtual void Update()
    {
        GameObject target = GameObject.Find("ZoneFin");

        if (target != null)
            transform.LookAt(target.transform);
    }
}
