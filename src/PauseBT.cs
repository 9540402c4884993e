/*
 * Cycles the active camera through GameCamera. Only the camera at index count is active, and each
 * mouse press or new touch advances count, wrapping back to 0. Every frame the active camera's
 * field of view is set from its distance to target, and the button is redrawn at half alpha.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PauseBT : MonoBehaviour
{
    public GameObject pausePanel;
    public bool clicked;
    public AudioSource ClickSound;

    public Camera[] GameCamera;

    public int count;

    public GameObject target;

    public bool change;

    public virtual void Start()
    {
        for (int i = 0; i < GameCamera.Length; i++) { if (count == i) {GameCamera[i].camera.active = true;} else {GameCamera[i].camera.active = false;} }
    }

    public virtual void Update()
    {
        // Field of view is 90 minus the distance: a target 30 units away gives 60 degrees, and it
        // narrows as the target moves farther off.
        var distance = Vector3.Distance(GameCamera[count].transform.position, target.transform.position);
        GameCamera[count].camera.fieldOfView = (80 - distance) + 10;
        var c = guiTexture.color;
        c.a = 0.5f;
        guiTexture.color = c;
        if (Input.GetMouseButton(0) && guiTexture.HitTest(Input.mousePosition) && !clicked)
        {
            var _c = guiTexture.color;
            _c.a = 0.1f;
            guiTexture.color = _c;
            
            StartCoroutine(switchCamera());
        }

        // Detect touch (mobile)
        foreach (var touch in Input.touches)
        {
            if (guiTexture.HitTest(touch.position))
            {
                if (touch.phase == TouchPhase.Began && !clicked)
                {
                    var c_ = guiTexture.color;
                    c_.a = 0.1f;
                    guiTexture.color = c_;
                    

                    StartCoroutine(switchCamera());
                }
            }
        }
    }

    public virtual IEnumerator switchCamera()
    {
        // change stays true for 0.83 seconds, so a held mouse button, which passes the check every
        // frame, switches the camera at most once per interval.
        if (!change)
        {
        change = true;
            ClickSound.Play();
            clicked = false;
            count++;
            // With three cameras, count 2 becomes 3, which exceeds 2 and wraps to 0.
            if ((count) > ((GameCamera.Length) - (1)))
                count = 0;
            for (int i = 0; i < GameCamera.Length; i++) { if (count == i) {GameCamera[i].camera.active = true;} else {GameCamera[i].camera.active = false;} }
            yield return new WaitForSeconds(0.83f);
            change = false;
        }
    }
}
