using UnityEngine;

[System.Serializable]
public class KeepRot2 : MonoBehaviour
{
    public int angle;
    public Quaternion krot;

    public void Awake ()
    {
        // Sets the z angle once at wake, keeping x and y.
        int angleof = angle;
        Quaternion rotationof = transform.rotation;
        Vector3 tempVectorof = rotationof.eulerAngles;
        tempVectorof.z = angleof;
        rotationof.eulerAngles = tempVectorof;
        transform.rotation = rotationof;
        krot = transform.rotation;
    }

	public void Update ()
    {
        // Reapplied every frame so the parent's rotation cannot turn this object.
        transform.rotation = krot;
    }

	public void Main ()
    {
    }
}
