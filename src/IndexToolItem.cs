/*
 * Shows one BuildThing. ShowTool keeps it and sets the icon once, and ShowToolText rereads the
 * name and message, so a language change needs only the second call.
 */
using UnityEngine;
using UnityEngine.UI;

public class IndexToolItem : MonoBehaviour
{
	public Image toolIcon;
	public Text toolName;
	public Text toolInfo;
	private BuildThing mybt;

	public void ShowTool(BuildThing bt){
		this.mybt = bt;
        toolIcon.sprite = BuildUtil.GetBuildSprite(mybt);
        ShowToolText();
    }

    public void ShowToolText()
    {
        toolName.text = BuildUtil.GetBuildName(mybt);
        toolInfo.text = BuildUtil.GetBuildMsg(mybt);
    }
}
