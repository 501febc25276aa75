using UnityEngine;

/// <summary>
/// A hand weapon: each shot throws one projectile from its muzzle.
/// </summary>
public class Weapon : MonoBehaviour {

    public GameObject projectile;
    public Transform muzzle;
    public float force = 20;

    public void oneshoot() {
        GameObject p = Instantiate(projectile, muzzle.position, muzzle.rotation);
        p.tag = "Player";
        p.GetComponent<Rigidbody>().velocity = muzzle.forward * force;
    }
}
