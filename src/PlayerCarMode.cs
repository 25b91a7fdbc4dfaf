/*
 * Moves a display-only car copy to a recorded frame's pose and wheel rotations by index; wheels
 * needs at least as many entries as the frame holds.
 */
using UnityEngine;

public class PlayerCarMode : MonoBehaviour {

    public Transform[] wheels;


    public void SetReplayInfo(ReplayInformation replayInfo)
    {
        transform.position = replayInfo.carPosition;
        transform.rotation = replayInfo.carRotation;

        for (int i = 0; i < replayInfo.wheelsRotation.Length; ++i)
        {
            wheels[i].localRotation = replayInfo.wheelsRotation[i];
        }
    }
}
