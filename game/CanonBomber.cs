/*
 * Drives a turret from one timer, tim: counting starts when M.Dist to the player is below dist,
 * the turret optionally turns toward the player, trembles, then fires a Shoot projectile and
 * restarts low. From 30 onward tim keeps counting at any distance.
 */
using UnityEngine;

[System.Serializable]
public class CanonBomber : MonoBehaviour
{
    public int tohero =  0 ;
    public float turnspd =  1 ;
    public float tim =  0 ;
    public float spd =  1 ;
    public float dist =  10 ;
    public  Vector3  scale  ;
    public float scalebomb =  2 ;
    public Transform shot2 ;
    public float bulletdist =  1.5f ;
    public float bspeed =  9 ;
    public float destdist =  30 ;
    public Transform from ;

    private void SetRotationZ (float z){
        Quaternion rot = transform.rotation;
        Vector3 angles = rot.eulerAngles;
        angles.z = z;
        rot.eulerAngles = angles;
        transform.rotation = rot;
    }

    /// <summary>
    /// scale is captured once so the tremble stays relative to the starting size.
    /// </summary>
    public virtual void Awake (){
        from = transform.FindChild ("Here");
        scale = transform.localScale;
    }

    public virtual void Update (){
        if ( M.Dist (transform.position,M.player.position) < dist || tim >= 30 ) {
            // With spd 1 tim gains 20 per second: aiming starts at 8 after 0.4 s, tremble at 30
            // after 1.5 s, firing past 45 after about 2.25 s.
            tim += 20* Time.deltaTime * spd;
            if ( tohero == 1 && tim >= 8 && tim <= 30 ) {
                // The aim is found by setting Z, reading the rotation and restoring the old one,
                // then easing by 2*deltaTime*turnspd.
                Quaternion aimrot  = new Quaternion() ;
                Quaternion oldrot  = new Quaternion() ;
                oldrot = transform.rotation;
                SetRotationZ(M.FindAngle(transform.position.x,transform.position.y,M.player.position.x,M.player.position.y));
                aimrot = transform.rotation;
                transform.rotation = oldrot;
                transform.rotation =  Quaternion.Lerp (transform.rotation, aimrot, 2* Time.deltaTime * turnspd);
            }
        }
        if ( tim >= 30 ) transform.localScale = scale * Random.Range (0.95f,1.05f);

        if ( tim > 45 ) {
            Transform shot  ;
            shot = (Transform)Instantiate (shot2, from.transform.position,transform.rotation) ;

            M.Effect ("whack1",new Vector3(shot.transform.position.x,shot.transform.position.y, -3), 0) ;
            shot.localScale = new Vector3(2.5f,2.5f,2.5f) * scalebomb;
            Shoot shooter  ;
            shooter = (Shoot)shot.GetComponent ("Shoot");
            shooter.spd = bspeed;
            shooter.angle = transform.rotation.eulerAngles.z;
            shooter.dist = bulletdist;
            shooter.destdist = destdist;
            PlaySFX.Play(M.player, "bang3");
            // The int overload gives 0 to 6, so the next cycle starts partway up.
            tim = Random.Range (0,7);
        }

    }

    public virtual void Main (){
    }
}
