/*
 * Pairs a LangKey with a UI Text so both can be set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LangTextCls
{
    public LangKey langKey;
    public Text text;
}
