/*
 * On Android only, once GameManager.chart has been set, for example by LoadSceneBT, Start sets
 * GameManager.admob to true if it is still false; the other branches do nothing, and Update is
 * empty.
 */
using UnityEngine;

[System.Serializable]
public class chartboostINIT : MonoBehaviour
{
    public virtual void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!GameManager.chart)
                return;
            if (GameManager.chart)
            {
                if (!GameManager.admob)
                    GameManager.admob = true;
                else
                if (GameManager.admob)
                {
                }
            }
        }
    }

    public virtual void Update()
    {
       
    }
}
