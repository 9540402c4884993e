/*
 * A half-transparent GUI-texture button reacts to a mouse press or a new touch. It dims, plays a
 * click sound, sets Time.timeScale back to 1 and loads the loading scene. GameManager.levelToLoad
 * is left as it was, so whatever name was last stored there stays in place.
 */
using UnityEngine;

[System.Serializable]
public class Restartlevel : MonoBehaviour
{
    public bool clicked;
    public AudioSource ClickSound;

    public virtual void Start()
    {
       
    }

    public virtual void Update()
    {
        var c = guiTexture.color;
        c.a = 0.5f;
        guiTexture.color = c;
        if (Input.GetMouseButton(0) && guiTexture.HitTest(Input.mousePosition) && !clicked)
        {
            var _c = guiTexture.color;
            _c.a = 0.1f;
            guiTexture.color = _c;
            
            restartLevel();
        }

        // iphone
        foreach (var touch in Input.touches)
        {
            if (guiTexture.HitTest(touch.position))
            {
                if (touch.phase == TouchPhase.Began && !clicked)
                {
                    // Only the touch path sets clicked, which blocks later touches.
                    clicked = true;
                    
                    var c_ = guiTexture.color;
                    c_.a = 0.1f;
                    guiTexture.color = c_;
                    restartLevel();
                }
            }
        }
    }

    public virtual void restartLevel()
    {
        ClickSound.Play();
        Time.timeScale = 1;
        Application.LoadLevel("loading");
    }
}
