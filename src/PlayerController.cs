/*
 * Drives the player each frame from keyboard axes and keys: it sets Rigidbody2D velocity, tracks
 * facing and feeds the Animator. The characterSelection index decides the kit. Index 0
 * melee-attacks with F; index 1 shoots arrows with F, spending Archer.arrow, and dashes with E.
 * Attack, shot, dash and cooldown timers count down in Update with Time.deltaTime, and the arrow
 * itself spawns later through Invoke. Setting canMove to false freezes the body and skips most of
 * the frame.
 */
using UnityEngine;
using OPS.AntiCheat.Field;

public class PlayerController : MonoBehaviour
{

    public float moveSpeed;
    public Rigidbody2D myrigidbody;
    private float currentMoveSpeed;
    /// <summary>
    /// Speed factor used when both axes are held: with moveSpeed 4, each axis moves at 3.
    /// </summary>
    private float diagonalModifier=0.75f;
    private Animator anim;
    private bool playerMoving;
    public Vector2 lastmove;
    private static bool playerExists;
    public bool attacking;
    public float attackTime;
    private float attackTimeCounter;
    public float attackSpeed;
    private float attackSpeedtimer;
    public string startPoint;
    public bool canMove;
    private characterSelection ChNumber;
    public Arrow ArcherArrow;
    public float moveSpeedinfo;
    /// <summary>
    /// Base delay before an arrow leaves the bow; it is always used divided by attackSpeedArcher.
    /// </summary>
    private const float ShootSpeed = 0.5f;
    private float ShootSpeedInfo;
    private Archer ArcherInfo;   
    public float dashCD;
    private float dashCDTimer;
    /// <summary>
    /// Values are 1 right, 2 left, 3 up and 4 down. It stays 0 until the first move, and a dash
    /// while it is 0 sets no velocity.
    /// </summary>
    private int dashDirection;
    private float dashTime =0.1f;
    private float dashTimeTimer;
    public GameObject arrowRotator;
    private bool dashed;
    private bool doDash;
    public bool isDashCd;
    public GameObject dashEffect;
    private Vector3 beforeDash;
    private bool beforeDashCheck;
    private bool dashSoundPlayed;
    public float attackSpeedArcher;

    // Start is called before the first frame update
    void Start()
    {
        // These lines overwrite any inspector values for attackSpeedArcher and dashCD.
        attackSpeedArcher=1f;
        dashCD = 2f;
        dashTimeTimer = dashTime;
        dashCDTimer = dashCD;
        ArcherInfo = FindObjectOfType<Archer>();
        ShootSpeedInfo = ShootSpeed;
        ChNumber = FindObjectOfType<characterSelection>();
        // The attack timer starts full, so the first attack is possible only after attackSpeed
        // seconds.
        attackSpeedtimer = attackSpeed;
        diagonalModifier = 0.75f;
        moveSpeedinfo = moveSpeed;
        canMove = true;
        anim = GetComponent<Animator>();
        myrigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F) && attackSpeedtimer <= 0f && ChNumber.index == 0)
        {
            OnClickAttack();

        }


        // An archer shot needs the attack timer and the shot delay both expired, at least one
        // arrow left and no dash in progress.
        if (Input.GetKeyDown(KeyCode.F) && attackSpeedtimer <= 0f && ChNumber.index == 1 && ShootSpeedInfo <= 0 && ArcherInfo.arrow > 0 && !doDash)
        {
            OnClickShoot();
        }

        // This countdown runs before the canMove check, so it keeps running while movement is
        // locked.
        if (ChNumber.index == 1 && ShootSpeedInfo >= 0)
        {
            ShootSpeedInfo -= Time.deltaTime;
        }

        // Returning here skips the dash, the melee timers and the animator parameters for this
        // frame.
        if (canMove == false)
        {
            myrigidbody.velocity = Vector2.zero;
            return;
        }


        playerMoving = false;
        
        if (attacking == false) {


            // Axis values within ±0.5 count as released. When both axes are held, the vertical
            // block runs last, so lastmove and dashDirection end up vertical.
            if (Input.GetAxisRaw("Horizontal") > 0.5f || Input.GetAxisRaw("Horizontal") < -0.5f)
            {
                myrigidbody.velocity = new Vector2(Input.GetAxisRaw("Horizontal") * currentMoveSpeed, myrigidbody.velocity.y);
                playerMoving = true;
                lastmove = new Vector2(Input.GetAxisRaw("Horizontal"), 0f);
                if (Input.GetAxisRaw("Horizontal") > 0.5)
                {
                    dashDirection = 1;
                }
                else if (Input.GetAxisRaw("Horizontal") < -0.5)
                {
                    dashDirection = 2;
                }
            }

            if (Input.GetAxisRaw("Vertical") > 0.5f || Input.GetAxisRaw("Vertical") < -0.5)
            {
                myrigidbody.velocity = new Vector2(myrigidbody.velocity.x, Input.GetAxisRaw("Vertical") * currentMoveSpeed);
                playerMoving = true;
                lastmove = new Vector2(0f, Input.GetAxisRaw("Vertical"));
                if (Input.GetAxisRaw("Vertical") > 0.5)
                {
                    dashDirection = 3;
                }
                else if (Input.GetAxisRaw("Vertical") < -0.5)
                {
                    dashDirection = 4;
                }
            }

            if (Input.GetAxisRaw("Horizontal") < 0.5f && Input.GetAxisRaw("Horizontal") > -0.5f)
            {
                myrigidbody.velocity = new Vector2(0f, myrigidbody.velocity.y);
            }
            if (Input.GetAxisRaw("Vertical") < 0.5f && Input.GetAxisRaw("Vertical") > -0.5f)
            {
                myrigidbody.velocity = new Vector2(myrigidbody.velocity.x, 0f);
            }

            // currentMoveSpeed is set after this frame's velocity, so a change takes effect one
            // frame later. It is 0 on the very first frame.
            if (Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.5f && Mathf.Abs(Input.GetAxisRaw("Vertical")) > 0.5f)
            {
                currentMoveSpeed = moveSpeed * diagonalModifier;
            }
            else
            {
                currentMoveSpeed = moveSpeed;
            }

        }
        if(ChNumber.index == 1)
        {
            float Multiply = 45f;
            // A dash starts only after the cooldown has run out, while not attacking and before
            // the previous dash has been cleared.
            if(dashCDTimer <= 0 && Input.GetKey(KeyCode.E) && !attacking && !dashed)
            {
                doDash = true;
            }
            // During a dash the velocity is forced to 45 units per second every frame, overriding
            // the walking velocity set above. A dash effect also spawns 2 units behind the player
            // each frame until dashTimeTimer (0.1 s) runs out.
            if (doDash == true)
            {
                if(dashSoundPlayed == false)
                {
                    SoundManager.PlaySound("archerDash");
                    dashSoundPlayed = true;
                }
                if (dashDirection == 1)
                {
                    beforeDash = new Vector3(transform.position.x - 2f, transform.position.y, transform.position.z);
                    Instantiate(dashEffect, beforeDash, Quaternion.Euler(0f, 0f,  0f));
                    myrigidbody.velocity = Vector2.right * Multiply;
                }
                if (dashDirection == 2)
                {
                    beforeDash = new Vector3(transform.position.x + 2f, transform.position.y, transform.position.z);
                    Instantiate(dashEffect, beforeDash, Quaternion.Euler(0f, 0f, 180f));
                    myrigidbody.velocity = Vector2.left * Multiply;
                }
                if (dashDirection == 3)
                {
                    beforeDash = new Vector3(transform.position.x, transform.position.y - 2f, transform.position.z);
                    Instantiate(dashEffect, beforeDash, Quaternion.Euler(0f, 0f, 90f));
                    myrigidbody.velocity = Vector2.up * Multiply;
                }
                if (dashDirection == 4)
                {
                    beforeDash = new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z);
                    Instantiate(dashEffect, beforeDash, Quaternion.Euler(0f, 0f, -90f));
                    myrigidbody.velocity = Vector2.down * Multiply;
                }
                dashTimeTimer -= Time.deltaTime;
                if (dashTimeTimer <= 0)
                {
                    // Ending the dash restarts the cooldown; dashed stays true until the cooldown
                    // below expires.
                    dashCDTimer = dashCD;
                    dashed = true;
                    doDash = false;
                    isDashCd = true;
                    dashSoundPlayed = false;
                }
            }
            // Once the cooldown has run out after a finished dash, the dash length is restored and
            // E is accepted again.
            if (dashCDTimer >= 0)
            {
                dashCDTimer -= Time.deltaTime;
            }
            else if(dashTimeTimer <= 0 && dashed == true)
            {
                dashTimeTimer = dashTime;
                dashed = false;
                isDashCd = false;
            }
        }

        if (attackSpeedtimer > 0f)
        {
            attackSpeedtimer -= Time.deltaTime;
        }
        if(ChNumber.index == 0)
        {
            // Only the melee character clears attacking by timer; the archer's attacking is
            // cleared by the invoked AttackingFalse.
            if(attackTimeCounter > 0f)
            {
                attackTimeCounter -= Time.deltaTime;
            }
            if(attackTimeCounter <= 0f)
            {
                attacking = false;
                anim.SetBool("Attacking", false);
            }
        }
      
            anim.SetFloat("Move X", Input.GetAxisRaw("Horizontal"));
                anim.SetFloat("Move Y", Input.GetAxisRaw("Vertical"));
                anim.SetBool("PlayerMoving", playerMoving);
                anim.SetFloat("LastMoveX", lastmove.x);
                anim.SetFloat("LastMoveY", lastmove.y);

        if (ChNumber.index == 1)
        {
            anim.SetFloat("ArrowSpeed", attackSpeedArcher);
        }


    }

    public void OnClickAttack()
    {
        attackSpeedtimer = attackSpeed;
        attackTimeCounter = attackTime;
        attacking = true;
        myrigidbody.velocity = Vector2.zero;
        anim.SetBool("Attacking", true);
        // Integer Random.Range excludes the upper bound, giving 1, 2 or 3 and so one of three
        // swing sounds.
        int randomSound = Random.Range(1, 4);
        SoundManager.PlaySound("swing" + randomSound.ToString());
        Debug.Log(randomSound);
    }

    public void OnClickShoot()
    {
        attacking = true;
        myrigidbody.velocity = Vector2.zero;
        anim.SetBool("Attacking", true);
        // The shot and the end of the attack state both wait ShootSpeed / attackSpeedArcher: 0.5 s
        // at speed 1, 0.25 s at speed 2. The arrow is spent now, before the shot spawns, and
        // ShootSpeedInfo blocks the next shot for the same time.
        Invoke("Shoot", ShootSpeed/attackSpeedArcher);
        ArcherInfo.arrow--;
        Invoke("AttackingFalse", ShootSpeed / attackSpeedArcher);
        ShootSpeedInfo = ShootSpeed/attackSpeedArcher;

    }

    public void Shoot()
    {
        int randomSound = Random.Range(1, 4);
        SoundManager.PlaySound("bowShoot" + randomSound.ToString());
        // The arrow spawns at the body's x and y with z 0 and takes its rotation from
        // arrowRotator.
        Instantiate(ArcherArrow, new Vector3(myrigidbody.transform.position.x, myrigidbody.transform.position.y, 0),
            arrowRotator.transform.rotation);
    }

    public void AttackingFalse()
    {
        attacking = false;
        anim.SetBool("Attacking", false);
    }



   
}
