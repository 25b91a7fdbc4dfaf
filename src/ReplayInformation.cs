using UnityEngine;

/// <summary>
/// One recorded frame of the run: car and trailer pose, wheel turns, guide path, scrolling UVs,
/// timer (hundredths) and barriers. The trailer fields hold zero/identity and null wheels when
/// there is no trailer; balusterInfos is null in a scene without barriers.
/// </summary>
public class ReplayInformation
{
	public Vector3 carPosition;
	public Quaternion carRotation;
	public Vector3 trailerPosition;
	public Quaternion trailerRotation;
	public Quaternion[] wheelsRotation;
	public Quaternion[] trailerWheelsRotation;
	public PathPointState[] pathPointStates;
	public float pathPointUV;
	public float parkingPlaceUV;
	public int gameTime;
	public BalusterInfo[] balusterInfos;

	public ReplayInformation(Vector3 carPosition, Quaternion carRotation, Vector3 trailerPosition, Quaternion trailerRotation,
		Quaternion[] wheelsRotation, Quaternion[] trailerWheelsRotation, PathPointState[] pathPointStates,
		float pathPointUV, float parkingPlaceUV, int gameTime, BalusterInfo[] balusterInfos)
	{
		this.carPosition = carPosition;
		this.carRotation = carRotation;
		this.trailerPosition = trailerPosition;
		this.trailerRotation = trailerRotation;
		this.wheelsRotation = wheelsRotation;
		this.trailerWheelsRotation = trailerWheelsRotation;
		this.pathPointStates = pathPointStates;
		this.pathPointUV = pathPointUV;
		this.parkingPlaceUV = parkingPlaceUV;
		this.gameTime = gameTime;
		this.balusterInfos = balusterInfos;
	}
}
