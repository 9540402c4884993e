/*
 * A GUI-texture button is opaque at rest and dims while a new touch or a held mouse button is over
 * it, setting hasClicked the first time. Neither press path reads the flag except to set it, and
 * nothing here clears it, so after the first press only the alpha changes.
 */
using UnityEngine;

[System.Serializable]
public class opendorrara : MonoBehaviour
{
    public bool hasClicked;

    public virtual void Start()
    {
       
    }

    public virtual void Update()
    {
        //alpha 1 if neutral
        var c = guiTexture.color;
        c.a = 1;
        guiTexture.color = c;
        // Detect touch (mobile/iphone)
        foreach (var touch in Input.touches)
        {
            if (guiTexture.HitTest(touch.position))
            {
                if (touch.phase == TouchPhase.Began)
                {
                    var _c = guiTexture.color;
                    _c.a = 0.2f;
                    guiTexture.color = _c;

                    if (!hasClicked)
                        hasClicked = true;
                }
            }
        }

        // if clicked
        if (Input.GetMouseButton(0) && guiTexture.HitTest(Input.mousePosition))
        {
            // change button alpha to see result
            var c_ = guiTexture.color;
            c_.a = 0.1f;
            guiTexture.color = c_;

            if (!hasClicked)
                hasClicked = true;
        }
    }
}
