/*
 * Records in backy the object's starting rotation with its Y euler angle set to zero, leaving the
 * object's own rotation as it was.
 */
using UnityEngine;

[System.Serializable]
public class ClimbMe : MonoBehaviour
{
    public float ty ;
    public float by ;
    public float lx ;
    public float rx ;
    public Quaternion backy = new Quaternion() ;

    public virtual void Awake (){
        Quaternion startrot  = new Quaternion() ;
        startrot = transform.rotation;
        Quaternion rot = transform.rotation;
        Vector3 angles = rot.eulerAngles;
        angles.y =  0 ;
        rot.eulerAngles = angles;
        transform.rotation = rot;
        backy = transform.rotation;
        transform.rotation = startrot;
    }

    public virtual void Main (){
    }
}
