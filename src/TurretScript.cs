/*
 * A stationary enemy casts a ray left, then right, every physics step to look for the Player.
 * After a sighting it stays aggro for aggroOffTime seconds and fires a turretShot from its first
 * child at most once per shootTime. The last sighting sets one direction that drives the shot's
 * travel, its sprite flip and the animator's facing. Each incoming Shot costs a life, and the last
 * life adds score and destroys the turret.
 */
using UnityEngine;

public class TurretScript : MonoBehaviour
{
    public int numTurretLives=3;

    private Animator animController;
    private bool isAggro;
    // directional integer, -1 == left, 1 == right
    private int dirInt = -1;
    public float rayCastLength = 4.0f;
    private float lastTimeAggro;
  
    private bool facingMyLeft = true;
    public float aggroOffTime= 5.0f;
    public Transform turretShot;
    public float lastTimeShot;
    public float shootTime=2.0f;

    public AudioClip turretShootSound;
    public AudioClip turretMoveSound;

    

    // Start is called before the first frame update
    void Start()
    {
        animController = GetComponent<Animator>();
        lastTimeAggro = Time.time;
        // Backdating by shootTime lets the first aggro step fire at once: at Time.time 10 with
        // shootTime 2 this gives 8, and any later step passes 8 + 2.
        lastTimeShot = Time.time - shootTime;
        isAggro = false;

        // A vertically flipped turret mirrors its first child's y about its own y (new y = 2 ×
        // parentY − childY, so parent 1 and child 1.5 give 0.5). The z coordinate becomes 0
        // because only x and y are passed.
        if (GetComponent<SpriteRenderer>().flipY)
        {
            //fixing turret child to inverted parent
            transform.GetChild(0).gameObject.transform.position = new Vector3(transform.GetChild(0).gameObject.transform.position.x, 
                -transform.GetChild(0).gameObject.transform.position.y + transform.position.y * 2);
        }
        
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        //checks if aggro duration has timed out
        if (isAggro && Time.time > lastTimeAggro + aggroOffTime)
        {
            isAggro = false;
        }
        RaycastHit hit;
       
        
        // Left is tested first, so a Player on both sides counts as left. A nearer non-Player hit
        // blocks the sighting.
        if (Physics.Raycast(transform.position, Vector3.left, out hit,rayCastLength) && hit.transform.CompareTag("Player"))
        {
            isAggro = true;
            facingMyLeft = true;
            lastTimeAggro = Time.time;
            dirInt = -1;
        }
                
        else if (Physics.Raycast(transform.position, Vector3.right, out hit,rayCastLength) && hit.transform.CompareTag("Player"))
        {
            isAggro = true;
            facingMyLeft = false;
            lastTimeAggro = Time.time;
            dirInt = 1;
        }

        if (isAggro && Time.time > lastTimeShot + shootTime)
        {
            Transform shot = Instantiate(turretShot, gameObject.transform.GetChild(0).transform.position, transform.rotation);
            shot.GetComponent<ShotScript>().setDir(dirInt);
            shot.GetComponent<ShotScript>().doNotHit = gameObject.tag;
            lastTimeShot = Time.time;
            PlaySound(turretShootSound);
            
            //flip shot sprite if shot direction is left
            if (dirInt < 0)
            {
                shot.GetComponent<SpriteRenderer>().flipX = true;
            }
        }


        animController.SetBool("IsAggro", isAggro);
        animController.SetBool("FaceLeft", facingMyLeft);

    }

    void PlaySound(AudioClip sound)
    {

        var soundComp = this.GetComponent<AudioSource>();
        // The clip restarts only when the source is idle or the clip changes, so a clip that is
        // still playing is not cut off.
        if (!soundComp.isPlaying || soundComp.clip!=sound)
        {
            soundComp.clip = sound;
            soundComp.Play();
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        // The lives > 0 check keeps later shots from adding score again before the deferred
        // Destroy takes effect.
        if (other.CompareTag("Shot") && numTurretLives > 0)
        {
            numTurretLives--;
            if (numTurretLives <= 0)
            {
                ScoreScript.scoreValue += 10;
                Destroy(gameObject);
            }
         
        }           

    }
}
