using UnityEngine;

/// <summary>
/// Added by Player to the car and to the trailer: reports collisions and the defeat zone to Player.
/// </summary>
public class PlayerCarCollision : MonoBehaviour {

    private const string DEFEAT = "Defeat";

    void OnCollisionEnter(Collision collision)
    {
        if (isPlayerCar(collision) || Player.Instance() == null)
        {
            return;
        }
        Player.Instance().OnPlayerCarCrash();
    }

    void OnCollisionStay(Collision collision)
    {
        if (isPlayerCar(collision) || Player.Instance() == null)
        {
            return;
        }
        Player.Instance().OnPlayerCarCollisionStay();
    }

    void OnCollisionExit(Collision collision)
    {
        if (isPlayerCar(collision) || Player.Instance() == null)
        {
            return;
        }
        Player.Instance().OnPlayerCarCollisionExit();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == DEFEAT && Player.Instance() != null)
        {
            Player.Instance().OnPlayerDefeat();
        }
    }

    // The truck and its own trailer touch at the hitch; that is no crash.
    private bool isPlayerCar(Collision collision)
    {
        return collision.gameObject.layer == LayerMask.NameToLayer("PlayerCar");
    }
}
