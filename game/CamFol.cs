/*
 * Moves the camera each frame in one of three modes, then drags two optional background transforms
 * after it. With custom set to 1 it snaps to the object named LCube; with M.customcam set to 2 it
 * snaps beside the object named Evil; otherwise it eases toward M.player or the M.GoX and M.GoY
 * targets and clamps to the M.Level limits. The last two modes also zoom with movement and shake.
 */
using UnityEngine;

[System.Serializable]
public class CamFol : MonoBehaviour
{
    public float p1xoff =  0 ;
    public float p1yoff =  0 ;
    public float p2xoff =  0 ;
    public float p2yoff =  0 ;
    public Matrix4x4 originalProjection ;
    public Transform para1 ;
    public Transform para2 ;
    public int custom ;

    /// <summary>
    /// Transform.position returns a copy, so one axis is changed by editing the vector and writing
    /// it back.
    /// </summary>
    private static void SetX (Transform target, float x){
        Vector3 pos = target.position;
        pos.x = x;
        target.position = pos;
    }

    private static void SetY (Transform target, float y){
        Vector3 pos = target.position;
        pos.y = y;
        target.position = pos;
    }

    public virtual void Update (){
        if ( custom == 1 ) {
            SetX(transform, GameObject.Find ("LCube").transform.position.x);
            SetY(transform, GameObject.Find ("LCube").transform.position.y +  24 );
            if ( para1 != null ){
                // Parallax: para1 moves about 0.77 units per camera unit, so a camera x of 26
                // gives 20 plus p1xoff; para2 divides by 1.04, giving 25 plus p2xoff, and lags
                // less.
                SetX(para1.transform, transform.position.x / 1.3f);
                SetY(para1.transform, transform.position.y / 1.3f);
                SetX(para1.transform, para1.transform.position.x + p1xoff);
                SetY(para1.transform, para1.transform.position.y + p1yoff);
            }
            if ( para2 != null ){
                SetX(para2.transform, transform.position.x / 1.04f);
                SetY(para2.transform, transform.position.y / 1.04f);
                SetX(para2.transform, para2.transform.position.x + p2xoff);
                SetY(para2.transform, para2.transform.position.y + p2yoff);
            }
        }
        else if ( M.customcam == 2 ) {
            // Keeps a fixed 21.5 unit lead to the right of Evil, with no easing.
            SetX(transform, GameObject.Find ("Evil").transform.position.x +  21.5f );
            SetY(transform, GameObject.Find ("Evil").transform.position.y);
            // Zoom is frozen while M.diag is positive. Otherwise size grows 0.5 per second while
            // moving or airborne, up to 7.8, and shrinks when idle and grounded until it is no
            // longer above 7.4, so the full range takes 0.8 seconds.
            if ( M.diag <= 0 ){
                if ( M.motor.isvel.x != 0 || ! M.motor.grounded ){
                    if ( camera.orthographicSize < 7.8f )
                    camera.orthographicSize = camera.orthographicSize + ( 0.5f * Time.deltaTime);
                }
                if ( M.motor.isvel.x == 0 && M.motor.grounded && camera.orthographicSize >  7.4f )
                camera.orthographicSize = camera.orthographicSize - ( 0.5f * Time.deltaTime);
                if ( camera.orthographicSize > 7.8f )camera.orthographicSize =  7.8f ;
            }
            // Shake decays 10 per second, so a value of 2 lasts 0.2 seconds; while it stays
            // positive it overwrites the zoomed size with a random value from 7.4 to 7.8.
            if ( M.shake > 0 )M.shake -= Time.deltaTime * 10;
            if ( M.shake > 0 ) camera.orthographicSize = Random.Range(7.8f,7.4f);
            
            if ( para1 != null ){
                SetX(para1.transform, transform.position.x / 1.3f);
                SetY(para1.transform, transform.position.y / 1.3f);
                SetX(para1.transform, para1.transform.position.x + p1xoff);
                SetY(para1.transform, para1.transform.position.y + p1yoff);
            }
            if ( para2 != null ){
                SetX(para2.transform, transform.position.x / 1.04f);
                SetY(para2.transform, transform.position.y / 1.04f);
                SetX(para2.transform, para2.transform.position.x + p2xoff);
                SetY(para2.transform, para2.transform.position.y + p2yoff);
            }
        }
        else {
            // t is 13*deltaTime, about 0.22 at 60 fps, so each frame covers roughly a fifth of the
            // remaining gap; Lerp clamps t at 1 on long frames.
            if ( M.GoX == 0 && M.GoY == 0 )transform.position =  Vector3.Lerp (new Vector3(transform.position.x,transform.position.y,transform.position.z), new Vector3(M.player.position.x,M.player.position.y,transform.position.z), 13* Time.deltaTime);

            
            // Zero means no target, so 0 itself cannot be requested; a one-axis target eases at
            // 11, both axes at the slower 7.
            if ( M.GoX != 0 || M.GoY != 0 ) {
                if ( M.GoX != 0 && M.GoY == 0 )transform.position =  Vector3.Lerp (new Vector3(transform.position.x,transform.position.y,transform.position.z), new Vector3(M.GoX,M.player.position.y,transform.position.z), 11* Time.deltaTime);
                if ( M.GoY != 0 && M.GoX == 0 )transform.position =  Vector3.Lerp (new Vector3(transform.position.x,transform.position.y,transform.position.z), new Vector3(M.player.position.x,M.GoY,transform.position.z), 11* Time.deltaTime);
                if ( M.GoY != 0 && M.GoX != 0 )transform.position =  Vector3.Lerp (new Vector3(transform.position.x,transform.position.y,transform.position.z), new Vector3(M.GoX,M.GoY,transform.position.z), 7* Time.deltaTime);
            }
            // Keeps the view 14 units inside the side limits and 9 inside the top and bottom; a
            // limit of 0 disables its check.
            if ( transform.position.x < M.LevelMinX + 14 && M.LevelMinX != 0 ){
                SetX(transform, M.LevelMinX + 14);
            }
            if ( transform.position.x > M.LevelMaxX - 14 && M.LevelMaxX != 0 ){
                SetX(transform, M.LevelMaxX - 14);
            }
            if ( transform.position.y > M.LevelTopY - 9 && M.LevelTopY != 0 ){
                SetY(transform, M.LevelTopY - 9);
            }
            if ( transform.position.y < M.LevelBottomY + 9 && M.LevelBottomY != 0 ){
                SetY(transform, M.LevelBottomY + 9);
            }
            // Cleared every frame, so a caller must set them again each frame to hold the camera
            // on a target.
            M.GoX = 0;
            M.GoY = 0;
            // Runs after the clamp so the layers follow the final camera position.
            if ( para1 != null ){
                SetX(para1.transform, transform.position.x / 1.3f);
                SetY(para1.transform, transform.position.y / 1.3f);
                SetX(para1.transform, para1.transform.position.x + p1xoff);
                SetY(para1.transform, para1.transform.position.y + p1yoff);
            }
            if ( para2 != null ){
                SetX(para2.transform, transform.position.x / 1.04f);
                SetY(para2.transform, transform.position.y / 1.04f);
                SetX(para2.transform, para2.transform.position.x + p2xoff);
                SetY(para2.transform, para2.transform.position.y + p2yoff);
            }
            if ( M.diag <= 0 ){
                if ( M.motor.isvel.x != 0 || ! M.motor.grounded ){
                    if ( camera.orthographicSize < 7.8f )
                    camera.orthographicSize = camera.orthographicSize + ( 0.5f * Time.deltaTime);
                }
                if ( M.motor.isvel.x == 0 && M.motor.grounded && camera.orthographicSize >  7.4f )
                camera.orthographicSize = camera.orthographicSize - ( 0.5f * Time.deltaTime);
                if ( camera.orthographicSize > 7.8f )camera.orthographicSize =  7.8f ;
            }
            
        if ( M.shake > 0 )M.shake -= Time.deltaTime * 10;
            if ( M.shake > 0 ) camera.orthographicSize = Random.Range(7.8f,7.4f);
            
        }
    }

    /// <summary>
    /// Stores the projection matrix; nothing in this class reads originalProjection.
    /// </summary>
    public virtual void Main (){
        originalProjection = camera.projectionMatrix ;
    }
}
