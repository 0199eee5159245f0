/*
 * Fixes the world rotation at the given z angle. Awake sets it and stores it, and Update writes it
 * back every frame so parent rotation does not turn it.
 */
using UnityEngine;

[System.Serializable]
public class KeepRot2 : MonoBehaviour
{
    public int angle;
    public Quaternion krot;

    public void Awake ()
    {
        Quaternion rot = transform.rotation;
        Vector3 euler = rot.eulerAngles;
        euler.z = angle;
        rot.eulerAngles = euler;
        transform.rotation = rot;
        krot = transform.rotation;
    }

	public void Update ()
    {
        transform.rotation = krot;
    }

	public void Main ()
    {
    }
}
