/*
 * A GUI-texture button reacts to a mouse press or a new touch. It dims, plays a click sound, sets
 * Time.timeScale back to 1, stores a scene name in GameManager.levelToLoad and loads the HOME
 * scene. Update first resets alpha to fully opaque every frame, so the dimmed look lasts only for
 * frames in which a press is detected.
 */
using UnityEngine;

[System.Serializable]
public class BackHome : MonoBehaviour
{
    public string SceneToLoad;
    public AudioSource ClickSound;

    /// <summary>
    /// Set true by the touch path, so later touches are ignored; the mouse path reads it but never
    /// sets it.
    /// </summary>
    public bool clicked;

    public virtual void Start()
    {
      
    }

    public virtual void Update()
    {
        var c = guiTexture.color;
        c.a = 1;
        guiTexture.color = c;
        // if clicked
        if ((Input.GetMouseButton(0) && guiTexture.HitTest(Input.mousePosition)) && (!clicked))
        {
            // change button alpha to see result
            var _c = guiTexture.color;
            _c.a = 0.1f;
            guiTexture.color = _c;
            // execute action on button
            ChargeScene(SceneToLoad);
        }

        // Detect touch (mobile)
        foreach (var touch in Input.touches)
        {
            if (guiTexture.HitTest(touch.position))
            {
                if (touch.phase == TouchPhase.Began && !clicked)
                {
                    clicked = true;

                    // change button alpha
                    var c_ = guiTexture.color;
                    c_.a = 0.1f;
                    guiTexture.color = c_;

                    // execute action on button
                    ChargeScene(SceneToLoad);
                }
            }
        }

    }

    public virtual void ChargeScene (string levelToLoad)
    {
        // The stored name comes from the SceneToLoad field, not the levelToLoad argument, and is
        // kept in GameManager for a later scene to read after HOME loads.
        ClickSound.Play();
        Time.timeScale = 1;
	    GameManager.levelToLoad = SceneToLoad;
	    Application.LoadLevel("HOME");
    }
}
