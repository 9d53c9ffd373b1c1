/*
 * On Awake, copies the inspector's sorting layer name and order onto this object's MeshRenderer.
 */
using UnityEngine;

public class SortingLayerExposer : MonoBehaviour {

    public int SortingOrder;
    public string SortingLayerName = "Default";
 
	void Awake () {

      GetComponent<MeshRenderer>().sortingLayerName = SortingLayerName;
      GetComponent<MeshRenderer>().sortingOrder = SortingOrder;

	}
	
}
