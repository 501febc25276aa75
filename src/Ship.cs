/*
 * Each Update turns the ship about y by steer × turn degrees per second and moves it speed units
 * per second along its new forward. steer keeps its last value until setSteerInput changes it;
 * with steer 1 and turn 30, a 0.5-second frame turns it 15 degrees. A broadside spawns one ball
 * per cannon, 0.1 seconds apart, each flying sideways at force and removed after 2 seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The player's ship: turns by the steering that easy's wheel sets, sails forward, and fires a
/// broadside from either side.
/// </summary>
public class Ship : MonoBehaviour {

    public float speed = 2;
    public float turn = 30;
    public GameObject boulet;
    public Transform[] canon_droite;
    public Transform[] canon_gauche;
    public float force = 30;
    public AudioSource son;
    float steer;

    public void setSteerInput(float s) {
        steer = s;
    }

    void Update () {
        Vector3 e = transform.eulerAngles;
        e.y = e.y + steer * turn * Time.deltaTime;
        transform.eulerAngles = e;
        transform.position += transform.forward * speed * Time.deltaTime;
    }

    /// <summary>
    /// The right side fires along transform.right, and the left side along its negative.
    /// </summary>
    IEnumerator shoot_right() {
        return shoot(canon_droite, transform.right);
    }

    IEnumerator shoot_left() {
        return shoot(canon_gauche, -transform.right);
    }

    IEnumerator shoot(Transform[] canons, Vector3 dir) {
        foreach (Transform c in canons)
        {
            GameObject b = Instantiate(boulet, c.position, c.rotation);
            b.GetComponent<Rigidbody>().velocity = dir * force;
            Destroy(b, 2);
            son.Play();
            yield return new WaitForSeconds(0.1f);
        }
    }
}
