/*
 * Checks on start whether GameManager.totalmoney is nonzero, and does nothing in either case.
 */
using UnityEngine;

[System.Serializable]
public class heyzapScore : MonoBehaviour
{
    public virtual void Start()
    {
        if ((GameManager.totalmoney) != (0))
        {
        }
    }
}
