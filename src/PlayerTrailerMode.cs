using UnityEngine;

/// <summary>
/// The trailer's replay model, twin of PlayerCarMode.
/// </summary>
public class PlayerTrailerMode : MonoBehaviour {

    public Transform[] wheels;

    /// <summary>
    /// Frames recorded without a trailer have no trailer wheels (null); the wheels are then left as
    /// they are.
    /// </summary>
    public void SetReplayInfo(ReplayInformation replayInfo)
    {
        transform.position = replayInfo.trailerPosition;
        transform.rotation = replayInfo.trailerRotation;

        if (replayInfo.trailerWheelsRotation == null)
        {
            return;
        }

        for (int i = 0; i < replayInfo.trailerWheelsRotation.Length && i < wheels.Length; ++i)
        {
            wheels[i].localRotation = replayInfo.trailerWheelsRotation[i];
        }
    }
}
