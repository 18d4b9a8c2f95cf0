// Stand-in for the two classes of Control Freak (outside touch-input code) that the scripts in src/ use.
using UnityEngine;

// Control Freak's input class: each call hands on to UnityEngine.Input.
public static class CFInput
{
    public static bool GetButtonDown(string buttonName) => Input.GetButtonDown(buttonName);
    public static bool GetKey(KeyCode key) => Input.GetKey(key);
    public static float GetAxis(string axisName) => Input.GetAxis(axisName);
}

// Control Freak's demo gun, which BulletJS keeps from Init; none of its members is called.
public class GunJS : MonoBehaviour { }
