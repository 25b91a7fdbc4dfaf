using UnityEngine;

/// <summary>
/// The parking place's border: its texture scrolls along Y.
/// </summary>
public class ParkingBorder : MonoBehaviour {

	//texture offsets a second
	private const float SPEED = 0.5f;

	//the scroll offset, shared by all borders and kept in replay frames
	public static float offsetShiftY = 0f;

	//the border that moves the shared offset, so it moves once a frame
	private static ParkingBorder s_Mover;

	void Update(){
		if(!s_Mover){
			s_Mover = this;
		}
		// In a replay the recorded offset is shown.
		if(s_Mover == this && GameConfig.PlayerState != PlayerState.Replay){
			offsetShiftY += Time.deltaTime * SPEED;
			if(offsetShiftY >= 1f){
				offsetShiftY -= 1f;
			}
		}
		Renderer border = GetComponent<Renderer>();
		if(border != null && border.sharedMaterial != null){
			border.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0f, offsetShiftY));
		}
	}
}
