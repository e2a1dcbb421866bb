/*
 * Base for index panels: subclasses override the empty open, close and language-refresh hooks and
 * share the lastLang and hasOpen state.
 */
using UnityEngine;

public class BaseIndex : MonoBehaviour {

	protected Language lastLang;
	protected bool hasOpen;

	///选择关卡中，能否关闭目录
	public bool canClose = true;

	public virtual void OpenIndexByInt(int param){}
	
	public virtual void OpenIndex(){}
	
	public virtual void CloseIndex(){}

	public virtual void ResetLangContext(){}
}
