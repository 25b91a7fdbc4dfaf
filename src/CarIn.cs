using UnityEngine;

/// <summary>
/// The car's interior: its two mirror cameras (children "LeftMirrorCamera" and "RightMirrorCamera")
/// show a mirror view while they are In.
/// </summary>
public class CarIn : MonoBehaviour {

	private Camera m_LeftCamera;
	private Camera m_RightCamera;

	void Awake(){
		findCameras();
		//both mirrors hidden at start
		ChangeLeftState(CarInMirrorCameraState.Out);
		ChangeRightState(CarInMirrorCameraState.Out);
	}

	public void ChangeLeftState(CarInMirrorCameraState state){
		findCameras();
		setCamera(m_LeftCamera, state);
	}

	public void ChangeRightState(CarInMirrorCameraState state){
		findCameras();
		setCamera(m_RightCamera, state);
	}

	private void setCamera(Camera cam, CarInMirrorCameraState state){
		if(cam == null || state == CarInMirrorCameraState.Wait){
			return;
		}
		cam.enabled = state == CarInMirrorCameraState.In;
	}

	private void findCameras(){
		if(m_LeftCamera == null){
			m_LeftCamera = findCamera("LeftMirrorCamera");
		}
		if(m_RightCamera == null){
			m_RightCamera = findCamera("RightMirrorCamera");
		}
	}

	private Camera findCamera(string childName){
		Transform child = transform.FindChild(childName);
		if(child == null){
			return null;
		}
		return child.GetComponent<Camera>();
	}
}
