/*
 * A GUI-texture button closes a pause panel: on a mouse press or a new touch over it, it dims,
 * plays a click sound, sets Time.timeScale back to 1 and deactivates pausePanel. Alpha is reset to
 * opaque at the start of every Update, so the dim shows only in frames where a press is seen.
 */
using UnityEngine;

[System.Serializable]
public class ClosePause : MonoBehaviour
{
    public GameObject pausePanel;
    public bool clicked;
    public AudioSource ClickSound;

    public virtual void Start()
    {
       
    }

    public virtual void Update()
    {
        var c = guiTexture.color;
        c.a = 1;
        guiTexture.color = c;
        if (Input.GetMouseButton(0) && guiTexture.HitTest(Input.mousePosition) && !clicked)
        {
            var _c = guiTexture.color;
            _c.a = 0.1f;
            guiTexture.color = _c;
             
            UnpauseGame();
        }

        // iphone
        foreach (var touch in Input.touches)
        {
            if (guiTexture.HitTest(touch.position))
            {
                if (touch.phase == TouchPhase.Began && !clicked)
                {
                    clicked = true;
                    
                    var c_ = guiTexture.color;
                    c_.a = 0.1f;
                    guiTexture.color = c_;
                     
                    UnpauseGame();
                }
            }
        }
    }

    public virtual void UnpauseGame ()
    {
        ClickSound.Play();
        Time.timeScale = 1;
        pausePanel.gameObject.SetActive(false);
        // Clearing clicked here undoes the flag the touch path set earlier in the same frame, so
        // the button can fire again on the next press.
        clicked = false;
    }
}
