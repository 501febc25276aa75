// Plain stand-ins for asset packages that can't be had: FinalIK (RootMotion.FinalIK), SmoothTrail
// (PigeonCoopToolkit.Effects.Trails), QuickRope2, the AdMob controller (SA_Singleton,
// AndroidAdMobController: no ad network, shows nothing) and Lexic's NameGenerator. Fields and
// logging, and the little work the game reads back: a rope's joints, a new random name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class AimIK : MonoBehaviour { }

    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
    }

    [Serializable]
    public class IKSolverFullBodyBiped
    {
        public IKEffector leftHandEffector = new IKEffector();
    }

    [Serializable]
    public class IKEffector
    {
        public Vector3 position;
        public float positionWeight;
        public Transform target;
    }
}

namespace PigeonCoopToolkit.Effects.Trails
{
    public class SmoothTrail : MonoBehaviour
    {
        public bool Emit;
    }
}

namespace Lexic
{
    /// <summary>Makes a new random name from syllables at each call.</summary>
    public class NameGenerator : MonoBehaviour
    {
        public string[] syllables = { "ka", "ro", "mi", "ta", "len", "dor", "zu", "bel", "sa", "mor", "ve", "lin", "gra", "tho", "pa", "ri" };
        HashSet<string> given = new HashSet<string>();

        public string GetNextRandomName()
        {
            string name;
            do
            {
                name = "";
                for (int i = UnityEngine.Random.Range(2, 4); i > 0; i--) name += syllables[UnityEngine.Random.Range(0, syllables.Length)];
            } while (!given.Add(name));
            return char.ToUpper(name[0]) + name.Substring(1);
        }
    }
}

public enum BasicRopeTypes { NONE, Line }

/// <summary>A rope object with a Rigidbody and joint objects along the line; attachments are logged.</summary>
public class QuickRope2 : MonoBehaviour
{
    public bool enablePhysics, enableRopeController, FreeFallMode = true;
    public float maxRopeLength, minRopeLength, acceleration, maxVelocity, sleepVelocity, dampening;
    public List<GameObject> Joints = new List<GameObject>();

    public static QuickRope2 Create(Vector3 from, Vector3 to, BasicRopeTypes type)
    {
        GameObject rope = new GameObject("Rope");
        rope.AddComponent<Rigidbody>();
        QuickRope2 q = rope.AddComponent<QuickRope2>();
        int count = Math.Max(2, (int)Vector3.Distance(from, to) + 1);
        for (int i = 0; i < count; i++)
        {
            GameObject joint = new GameObject("Joint_" + i);
            joint.transform.position = Vector3.Lerp(from, to, i / (float)(count - 1));
            joint.transform.SetParent(rope.transform);
            q.Joints.Add(joint);
        }
        Debug.Log("rope " + from + " -> " + to + ", " + count + " joints");
        return q;
    }

    public void AttachObject(GameObject obj, int joint, bool parent) => Debug.Log("rope: " + obj.name + " on joint " + joint);
    public void ApplyRopeSettings() { }
}

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T inst;
    public static T instance
    {
        get
        {
            if (inst == null)
            {
                GameObject g = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(g);
                inst = g.AddComponent<T>();
            }
            return inst;
        }
    }
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
    public void LoadInterstitialAd() => Debug.Log("ad: interstitial requested");
    public void ShowInterstitialAd() => Debug.Log("ad: interstitial shown (no ad network)");
}
