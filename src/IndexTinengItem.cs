/*
 * Shows one entry by id. ShowTineng stores the id and sets the icon once, and ShowTinengText
 * rereads the name and info so it can be rerun after a language change.
 */
using UnityEngine;
using UnityEngine.UI;

public class IndexTinengItem : MonoBehaviour
{
	public Image tinengIcon;
	public Text tinengName;
	public Text tinengInfo;
	private int tid;

	public void ShowTineng(int id){
		this.tid = id;
        tinengIcon.sprite = BuildUtil.GetTinengSprite(tid);
        ShowTinengText();
    }

    public void ShowTinengText()
    {
        tinengName.text = BuildUtil.GetTinengName(tid);
        tinengInfo.text = BuildUtil.GetTinengInfo(tid);
    }
}
