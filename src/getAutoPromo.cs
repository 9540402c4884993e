/*
 * Fetches a promotion at start and turns this GUI texture into a tap-to-open link. Start downloads
 * text from autopromoURL and splits it on ### into a store link and an image address. It then
 * downloads the image, puts it on banniere and shows it. Once hasloaded is set, Update dims the
 * button while it is pressed or newly touched and opens marketurl, guarded by hasClicked so it
 * opens only once.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class getAutoPromo : MonoBehaviour
{
    public string autopromoURL = "http://promo.example/autopromo/autopromo.php?g=0";

    public bool hasloaded;

    public GUITexture banniere;

    public string marketurl;

    public bool hasClicked;

    public string picurl;

    public virtual IEnumerator Start()
    {
        Debug.Log("Chargement url promo");
        WWW www = new WWW(autopromoURL);
        yield return  (www) ;
        // If the text request fails, the picture is still fetched, from whatever picurl already
        // holds.
        if (www.error == null)
        {
            string ts = www.text;
            var delimiters = new string[]{"###"};
            // A reply without ### yields a single piece: the coroutine then stops with no banner.
            Array arr = ts.Split(delimiters, System.StringSplitOptions.None);
            if (arr.length < 2)
                yield break;
            // Pieces beyond the second are ignored; for example, "A###B###C" gives marketurl A and
            // picurl B.
            marketurl = RuntimeServices.Coerce(arr[0], typeof(string)) as string;
            picurl = RuntimeServices.Coerce(arr[1], typeof(string)) as string;
        }
        else
            Debug.Log(RuntimeServices.op_Addition("WWW Error: ", www.error));
        Debug.Log("Chargement promo pic");
        Debug.Log("Début chargement");
        WWW wwwtexture = new WWW(picurl);
        Debug.Log("Loading assigné");
        yield return(wwwtexture);
        Debug.Log("Yield terminié");
        // The texture goes on banniere, while Update tests presses against this object's own
        // guiTexture.
        banniere.guiTexture.texture = wwwtexture.texture;
        banniere.gameObject.SetActive(true);
        hasloaded = true;
        Debug.Log("Banniere chargée");
    }

    public virtual void Update()
    {
        if (hasloaded)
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

                        // hasClicked is never cleared, so later presses only change the alpha.
                        if (!hasClicked)
                        {
                            hasClicked = true;
                            Application.OpenURL(marketurl);
                        }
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
                {
                    hasClicked = true;
                    Application.OpenURL(marketurl);
                }
            }
        }
    }
}
