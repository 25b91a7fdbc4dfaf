// Stands in for NGUI's UIGrid: one row, children placed cellWidth apart along x in child order.
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;

	void Start(){
		Reposition();
	}

	public void Reposition(){
		for(int i=0;i<transform.childCount;i++){
			Transform child = transform.GetChild(i);
			Vector3 pos = child.localPosition;
			pos.x = cellWidth * i;
			child.localPosition = pos;
		}
	}
}
