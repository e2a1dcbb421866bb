/*
 * Fills one trap row. ShowTrap sets the trap's icon and name and puts each mapped entry into the
 * next trapAnims slot. ShowTrapText later rewrites only the labels, using the stored myTrap and
 * myAnims.
 */
using UnityEngine;
using UnityEngine.UI;

public class IndexTrapItem : MonoBehaviour
{
	public Image trapIcon;
	public Text trapName;
	public GameObject[] trapAnims;
	private Wuping myTrap;
    private Wuping[] myAnims;

    public void ShowTrap(Wuping trap, Wuping[] anims){
		this.myTrap = trap;
        myAnims = anims;
        trapIcon.sprite = BuildUtil.GetWupingSprite (trap);
		trapName.text = BuildUtil.GetWupingName(trap);
		int animCount = 0;
		// Entries beyond the number of slots are skipped, so animCount ends at the smaller of the
		// two lengths. For example, 3 entries in 5 slots fill slots 0–2 and hide slots 3–4.
		for (int i = 0; i < anims.Length; i++) {
			if (i < this.trapAnims.Length) {
				this.trapAnims[i].GetComponent<Image>().sprite = BuildUtil.GetWupingSprite(anims[i]);
                // In English the labels are left blank and only the icons show.
                if (Language.English.Equals(GameData.lang))
                {
                    trapAnims[i].GetComponentInChildren<Text>().text = string.Empty;
                }
                else
                {
                    trapAnims[i].GetComponentInChildren<Text>().text = BuildUtil.GetWupingName(anims[i]);
                }
                trapAnims[i].SetActive(true);
				animCount++;
			}
		}
		for (int i = animCount; i < this.trapAnims.Length; i++) {
			this.trapAnims [i].SetActive (false);
		}
	}

    public void ShowTrapText()
    {
        trapName.text = BuildUtil.GetWupingName(myTrap);
        for (int i = 0; i < myAnims.Length; i++)
        {
            if (i < this.trapAnims.Length)
            {
                if (Language.English.Equals(GameData.lang))
                {
                    trapAnims[i].GetComponentInChildren<Text>().text = string.Empty;
                }
                else
                {
                    trapAnims[i].GetComponentInChildren<Text>().text = BuildUtil.GetWupingName(myAnims[i]);
                }
            }
        }
    }
}
