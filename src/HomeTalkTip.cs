/*
 * Plays a fixed sequence of eight captions on the attached Text, one at a time, in the current
 * language. Each line fades in to about 0.65 alpha, stays up, fades out during its final second,
 * and then the next line is loaded at zero alpha. After the last line the object deactivates
 * itself. Display times come from a per-index map, with 2 seconds as the fallback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HomeTalkTip : MonoBehaviour {

	private Text tipText;
	private int tipOrd;
	private int tipMax;
	private float tipTime;
	private Dictionary<int,float> tipTimeMap;
	/// <summary>
	/// Each entry holds three columns that GetTipText picks by language: index 0, index 1, index 2.
	/// </summary>
	private List<string[]> tips = new List<string[]> () {
		//一共8句
		new string[]{"我是埃德·斯坦福特。","我是埃德·斯坦福特。","I'm Ed Stafford."},
		new string[]{"我曾经走完亚马逊全程，在沙漠岛屿上生存。","我曾經走完亞馬遜全程，在沙漠島嶼上生存。","I used to walk through the Amazon and survived on a desert island."},
		new string[]{"现在我给自己一项新的挑战，","現在我給自己一項新的挑戰，","Now I set myself in a new challenge."},
		new string[]{"证明我能在世界上最艰难的环境里生存。","證明我能在世界上最艱難的環境裏生存。","To prove I can make it in some of the world's toughest environments."},
		new string[]{"只利用我能在身边找到的东西，","只利用我能在身邊找到的東西，","Using only what I found around me."},
		new string[]{"没有食物，没有水，连一把刀也没有。","沒有食物，沒有水，連一把刀也沒有。","No food, no water, not even a knife."},
		new string[]{"这一次，我的目标不仅仅是生存。","這一次，我的目標不僅僅是生存。","This time, it's about more than survival."},
		new string[]{"我要活得更舒适，在任何地方。","我要活得更舒適，在任何地方。","I want to say I can thrive anywhere."},
	};

	public HomeTalkTip () {
		Dictionary<int,float> dicMap = new Dictionary<int, float> ();
		dicMap.Add (0, 4.5f);
		dicMap.Add (1, 6.5f);
		dicMap.Add (2, 4.5f);
		dicMap.Add (3, 5f);
		dicMap.Add (4, 4.5f);
		dicMap.Add (5, 5f);
		dicMap.Add (6, 4.5f);
		dicMap.Add (7, 6f);
		tipTimeMap = dicMap;
	}

	void Awake () {
		tipMax = tips.Count;
		tipText = GetComponent<Text> ();
		tipTime = GetTipTime ();
		tipText.color = new Color (tipText.color.r,tipText.color.g,tipText.color.b, 0);
		tipText.text = GetTipText ();
	}


	void Update () {
		tipTime -= Time.deltaTime;
		// Alpha rises by 2 per second until it reaches 0.65, which takes about a third of a second
		// from zero. It may overshoot slightly within one frame.
		if (tipTime > 1) {
			if(tipText.color.a < 0.65f){
				tipText.color = new Color (tipText.color.r,tipText.color.g,tipText.color.b, tipText.color.a + 2 * Time.deltaTime);
			}
		}else{
			if(tipText.color.a > 0){
				tipText.color = new Color (tipText.color.r,tipText.color.g,tipText.color.b, tipText.color.a - 2*Time.deltaTime);
			}
		}
		if (tipTime <= 0) {
			tipOrd++;
			// Past the last line the component disables its own GameObject, which stops Update.
			if(tipOrd>=tipMax){
				gameObject.SetActive(false);
			}else{
				tipTime = GetTipTime();
				tipText.color = new Color (tipText.color.r,tipText.color.g,tipText.color.b, 0);
				tipText.text = GetTipText();
			}
		}
	}

	float GetTipTime () {
		if (tipTimeMap.ContainsKey (tipOrd)) {
			return tipTimeMap[tipOrd];
		}
		return 2f;
	}

	string GetTipText () {
		if (tipOrd < tipMax) {
			// Chinese uses column 0 and ChineseFt column 1. English and any other language fall
			// through to column 2.
			if (GameData.lang.Equals (Language.Chinese)) {
				return tips [tipOrd] [0];
			} else if (GameData.lang.Equals (Language.ChineseFt)) {
				return tips [tipOrd] [1];
			} else {
				return tips [tipOrd] [2];
			}
		}
		return string.Empty;
	}
}
