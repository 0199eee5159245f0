/*
 * Scrolls the object left at 10 units per second from x 100 and returns it to 100 once x falls
 * below 60, a four-second loop.
 */
using UnityEngine;

[System.Serializable]
public class Clouds : MonoBehaviour
{
    private void SetX (float x){
        Vector3 pos = transform.position;
        pos.x = x;
        transform.position = pos;
    }

    public virtual void Awake (){
        SetX( 100 );
    }

    public virtual void Update (){
        SetX(transform.position.x -  10 *  Time.deltaTime);
        if ( transform.position.x < 60 ){
            SetX( 100 );
        }
    }

    public virtual void Main (){
    }
}
