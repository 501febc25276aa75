using UnityEngine;

/// <summary>
/// Keeps this object under the target on the ground plane, copying x and z each frame and pinning y
/// to zero.
/// </summary>
public class follow : MonoBehaviour {

    public Transform pos;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update () {
        var v = pos.transform.position;
        v.y = 0;
        transform.position = v;
    }
}
