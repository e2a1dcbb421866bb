using UnityEngine;

public class ResetSortOrder : MonoBehaviour {

	public SortingLayers layer;
	public int order;

	/// <summary>
	/// This uses the enum name as the sorting layer name, so each enum value must match a layer
	/// defined in the project.
	/// </summary>
	void Start () {
		GetComponent<MeshRenderer> ().sortingLayerName = layer.ToString();
		GetComponent<MeshRenderer> ().sortingOrder = order;
	}
}
