/*
 * Eases this transform toward t1 to t5 in turn as a timer passes set thresholds, then scrolls the
 * credits up and quits. The timer grows 2.2 per second, so 100 is reached after about 45 seconds;
 * t5 is used only if assigned.
 */
using UnityEngine;

[System.Serializable]
public class Ending : MonoBehaviour
{
public Transform t1;
public Transform t2;
public Transform t3;
public Transform t4;
public Transform t5;
public Transform cred;
public float credy;

public virtual void Update ()
{
timer += Time.deltaTime*2.2f;
if(timer > 5){@goto = t1;}
if(timer > 25){@goto = t2;}
if(timer > 50){@goto = t3;}
if(timer > 75){@goto = t4;}
if(timer > 100 && t5 != null){@goto = t5;}

if(@goto != null)
{
transform.position = Vector3.Lerp(transform.position, new Vector3(@goto.position.x , @goto.position.y, transform.position.z), 2*Time.deltaTime);
}
// credy starts at -23 and rises 1.7 per second, so quitting at 22 takes about 26.5 seconds of
// scrolling.
if(Application.loadedLevelName == "end" && timer > 75 && credy < 30){credy += 1.7f*Time.deltaTime;}
if(Application.loadedLevelName == "end2" && timer > 100 && credy < 30){credy += 1.7f*Time.deltaTime;}

cred.position = transform.position;
Vector3 credPos = cred.position;
credPos.z =  -5;
cred.position = credPos;
credPos = cred.position;
credPos.y = transform.position.y +  credy;
cred.position = credPos;
if(credy > 22)
{
Debug.Log("End!");
Application.Quit();
}
}



public Transform @goto;
public float timer;

public virtual void Main () {
credy = -23;
timer = 0;
}
}
