/*
 * On Android the Escape key opens the exit dialog; the other two methods swap a set of panels with
 * a single restore button.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

	public GameObject hideAfterBtn;
	public GameObject[] objs;

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				ExitManager.instance.OpenExit();
			}
		}		
	}

	public void HideObjs()
	{
		hideAfterBtn.SetActive(true);
		for(int i=0;i<objs.Length;++i)
		{
			objs[i].SetActive(false);
		}
	}

	public void ShowObjs()
	{
		hideAfterBtn.SetActive(false);
		for(int i=0;i<objs.Length;++i)
		{
			objs[i].SetActive(true);
		}

		//在显示该界面时，显示蓝色数字
		BuildManager.instance.ReCountCailiaoIcons();
		// Both icon recounts run after the panels are active again.
		BuildManager.instance.ReCountCailiaoIconsByKnife();
	}
}
