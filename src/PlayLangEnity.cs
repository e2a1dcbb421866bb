/*
 * On Awake, writes the localized string for each entry's key into that entry's Text, once.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayLangEnity : MonoBehaviour {

    public LangTextCls[] langTexts;

    private void Awake() {
        for (int i = 0; i < langTexts.Length; i++) {
            langTexts[i].text.text = LangUtil.GetValue(langTexts[i].langKey);
        }
    }
}
