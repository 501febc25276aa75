/*
 * Holds references to a character's weapon, animator, trail, IK, shoot point and target for other
 * scripts; its own methods do nothing.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;
using RootMotion.FinalIK;

public class helper : MonoBehaviour {
    public GameObject weapon_pos;
    public GameObject Player;
    public Animator meca;
    public SmoothTrail trail;
    public FullBodyBipedIK ik;
    public GameObject ShootPos;
    public GameObject Target;
    public Weapon weapon;

	void Start () {

	}

    void Update()
    {

    }
}
