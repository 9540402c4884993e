/*
 * A GUI-texture button reacts to a mouse press or a new touch. It dims, sets GameManager.chart and
 * starts ChargeScene, which plays the click sound, waits half a second, stores SceneToLoad in
 * GameManager.levelToLoad and loads the loading scene. Both input paths set clicked first, so
 * further presses are ignored until the coroutine clears it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LoadSceneBT : MonoBehaviour
{
    public string SceneToLoad;
    public AudioSource ClickSound;

    public bool clicked;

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
            clicked = true;
            var _c = guiTexture.color;
            _c.a = 0.1f;
            guiTexture.color = _c;

            GameManager.chart = true;
            StartCoroutine(ChargeScene(SceneToLoad));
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

                    GameManager.chart = true;
                    StartCoroutine(ChargeScene(SceneToLoad));
                }
            }
        }
    }

    public virtual IEnumerator ChargeScene (string levelToLoad)
    {
        ClickSound.Play();

        // The half-second wait lets the click sound play before the scene changes.
        yield return new WaitForSeconds(0.5f);

		GameManager.levelToLoad = SceneToLoad;
	    Application.LoadLevel("loading");
		clicked = false;
    }
}
