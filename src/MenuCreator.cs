/*
 * Builds a level-select grid at start. It instantiates BtContainer prefabs from Resources in rows,
 * names each after its level number, and shows or hides the lock and the level label according to
 * GameManager.level. Each slot's Locked and BtBase children are looked up by a path made from that
 * number, so the slot names need to be unique in the scene.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class MenuCreator : MonoBehaviour
{
    public virtual void Start()
    {
      createGridMenu(largeurBT:14, hauteurBT:20, nbCol:5, nbBt:10, bx:-30, by:21, page:0);
    }

    public virtual void Update()
    {
       
    }

    public virtual void createGridMenu (float largeurBT, float hauteurBT, float nbCol, float nbBt, float bx, float by, float page)
    {
        int nbCol2 = (int)nbCol;

        // Integer division picks the row and modulo picks the column; for example, i = 7 with 5
        // columns gives x = -30 + 14*2 = -2 and y = 21 - 20*1 = 1.
        for (var i = 0; i < nbBt; i++)
        {
            // positions
            float x = (bx + (largeurBT * ((i) % (nbCol2))));
            float y = (by - (hauteurBT * Mathf.RoundToInt(((i) / (nbCol2)))));

            // Setup Background of the slot
            GameObject slot = (GameObject)Instantiate(Resources.Load("BtContainer"), new Vector3(x, y, 0), Quaternion.identity);
            // Level numbers start at 1 and are shifted by page, while GameManager.level is indexed
            // from 0, hence count - 1 below.
            var count = (int)(i + 1 + page);
            var istring = (count).ToString();
            slot.name = istring;
            // Get childs for Level Text
            var childs = slot.GetComponentsInChildren<TextMesh>();

            // Get TextMesh from childs
            TextMesh levelText = null;
            foreach (var child in childs)
            {
                // If several TextMesh children match, the last one found wins.
                if ((child.gameObject.name.Contains("A_LevelText")))
                    levelText = child;
            }
            // deactivate level text and locked gameobject according to Game Manager level
            var go = GameObject.Find((RuntimeServices.op_Addition(istring, "/Locked")));

            // A value above zero marks the level unlocked: the lock is hidden and the number
            // shown; otherwise the lock stays and the label is hidden.
            if (GameManager.level[((count) - (1))] > 0)
            {
                go.gameObject.SetActive(false);
                levelText.gameObject.SetActive(true);
            }
            else
                levelText.gameObject.SetActive(false);

            // name the child
            var btBase = GameObject.Find((RuntimeServices.op_Addition(istring, "/BtBase")));
            btBase.name = istring;

            // Enter text into level label (i)
            levelText.text = (count).ToString();
        }
    }
}
