using UnityEngine;

public static class MathTools {

	// The screen's dots per inch; 96 when the device does not report it (0).
	public static float dpi{
		get{
			float screenDpi = Screen.dpi;
			if(screenDpi <= 0f){
				return 96f;
			}
			return screenDpi;
		}
	}
}
