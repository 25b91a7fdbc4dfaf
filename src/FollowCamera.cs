using UnityEngine;

/// <summary>
/// Orbit camera on the player's car: rotationX turns around the car from its rear (0 behind,
/// 90 left, -90 right, 180 in front), rotationY looks down from above, Distance is the radius.
/// The CARIN view sits at the car-in point instead.
/// </summary>
public class FollowCamera : MonoBehaviour {

	public float rotationX = 0f;
	public float rotationY = 30f;
	public float yMinLimit = 5f;
	public float yMaxLimit = 80f;
	public float distMinLimit = 10f;
	public float distMaxLimit = 40f;

	private float m_Distance = 15f;
	private ViewState m_ViewState = ViewState.FREE;

	private Transform m_Target;
	private Transform m_Controllers;
	private Transform m_CarInPoint;

	public float Distance{
		get{return m_Distance;}
		set{m_Distance = Mathf.Clamp(value, distMinLimit, distMaxLimit);}
	}

	public ViewState ViewState{
		get{return m_ViewState;}
		set{m_ViewState = value;}
	}

	public void SetCurrentTarget(Transform target){
		m_Target = target;
	}

	//the touch controls
	public void SetControllers(Transform controllers){
		m_Controllers = controllers;
	}

	public void SetCarInPoint(Transform carInPoint){
		m_CarInPoint = carInPoint;
	}

	void LateUpdate(){
		placeCamera();
	}

	//puts the camera where it belongs now
	public void HardSetPositionRotation(){
		placeCamera();
	}

	public void AddMaskLayer(int layerMask){
		Camera cam = GetComponent<Camera>();
		if(cam != null){
			cam.cullingMask = cam.cullingMask | layerMask;
		}
	}

	public void SubMaskLayer(int layerMask){
		Camera cam = GetComponent<Camera>();
		if(cam != null){
			cam.cullingMask = cam.cullingMask & ~layerMask;
		}
	}

	private void placeCamera(){
		if(m_ViewState == ViewState.CARIN && m_CarInPoint){
			transform.position = m_CarInPoint.position;
			transform.rotation = m_CarInPoint.rotation;
			return;
		}
		if(!m_Target){
			return;
		}
		rotationY = Mathf.Clamp(rotationY, yMinLimit, yMaxLimit);
		m_Distance = Mathf.Clamp(m_Distance, distMinLimit, distMaxLimit);
		// The orbit turns with the car, so the rear view stays behind it.
		Quaternion rotation = Quaternion.Euler(rotationY, m_Target.rotation.eulerAngles.y + rotationX, 0f);
		transform.rotation = rotation;
		transform.position = m_Target.position + rotation * new Vector3(0f, 0f, -m_Distance);
	}
}
