/*
 * A gate that rises yoff above its start when the saved values named in val1..val3 are all at
 * least 1 and the player is within 10 units of the start. Otherwise it eases back down. The values
 * are read only during the first 0.8 s after level load, and debug mode forces it open.
 */
using UnityEngine;

// pass through
[System.Serializable]
public class ValCheck : MonoBehaviour
{
 // save vars
 public string val1 = "";
 public string val2 = "";
 public string val3 = "";
 
 // drop off
 public float yoff = 6;

 // pos
 public Vector3 p1;
 public Vector3 p2; // open
 
 public Vector3 olock;
 
 // stat
public int ok=0;
public void Awake()
{
   p1 = transform.position;
   p2=p1;
   p2.y+=yoff;
   olock = transform.position;
}


public void Update ()
{
 
 if(Time.timeSinceLevelLoad <= 0.8)
 {
  ok = 0;
 
  // on
  if(val1.Length >2)
   if(val2.Length <=1)
     if(val3.Length <=1)
         if(M.GetVal(val1) >= 1)
               ok=1;
    
  
   // A name needs more than two characters to count, and only the filled prefix of val1, val2,
   // val3 is checked.
   if(val1.Length >2)
     if(val2.Length >2)
       if(val3.Length <=1)
         if(M.GetVal(val1) >= 1)
           if(M.GetVal(val2) >= 1)
                 ok=1;

          
    if(val1.Length >2)
     if(val2.Length >2)
       if(val3.Length >2)
         if(M.GetVal(val1) >= 1)
           if(M.GetVal(val2) >= 1)
            if(M.GetVal(val3) >= 1)
                  ok=1;

 }
if(M.debug == 1)
 ok=1;
      
 if(ok == 0) 
   transform.position = Vector3.Lerp(transform.position,p1,10* Time.deltaTime); // off
   
   //yes
 if(ok >= 1)
  {
   if(M.Dist(M.player.position,olock) <= 10)
 transform.position = Vector3.Lerp(transform.position,p2,5* Time.deltaTime);
   
    if(M.Dist(M.player.position,olock) > 10)
 transform.position = Vector3.Lerp(transform.position,p1,5* Time.deltaTime);
}
    
}

 public void Main(){ok=0;}
}
