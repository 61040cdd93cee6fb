/*
 * Runs the knight's resources and spells every frame. Divinity regenerates toward MaxDivinity and
 * grants an attack buff at 100. Holding R drains divinity to channel Concentration, a repeating
 * area hit that stops the player moving. E toggles Divine Shield, which raises defence, speed and
 * attack but drains health over time and builds Curse. When Curse fills, the player becomes
 * Cursed, the shield is forced off and health keeps draining. UIManager's buff and debuff labels
 * are appended or trimmed to match.
 */
using UnityEngine;

public class KnightSpells : MonoBehaviour
{

    private Animator anim;
    public GameObject damageBurstGreen;
    public GameObject damageNumber;
    WaveSpawner WS;

    //Concentration Variables
    private float ConcentrationTick;
    private float ConcentrationTickMax;
    public bool ConcentrationActive;
    private PlayerController PC;


    private PlayerStats PS;
    private int ConcentrationDamage;
    private int ConcentrationDamageHolder;
    public GameObject Position;
    public Vector2 radiusConcetration;
    public Vector2 point;
    public BoxCollider2D concetrationRadius;
    public float concentrationCD;

    //Divinity 
    public float Divinity;
    public float MaxDivinity;
    private float DivinityGain;
    private float DivinityGainMultiplier;

    //Divine Shield
    public bool DivineShield;
    public float DivineShieldCd;
    private PlayerHpManager playerHealth;
    public bool DivineShieldSelfDMG;
    private float DivineShieldSelfDmgMultiplier;
    private float DivineShieldSelfDmgMultiplierStart;

    //Curse
    public float Curse;
    public float CurseMax;
    public bool Cursed;
    private float DefaultSpeed;
    public float CurseDamageMultiplier;
    public int DivinityBuffDamageMultiplier = 1;
    public float CurseIncreaseRate;
    private EnemyHP Enemy;
    public GameObject DivineBobble;
    private float damage;
    private float damageCurse;
    private bool DivinityBuff;
    private UIManager UIM;
    private string CursedText;
    private bool CursedTextAdded;
    private string CursedBuffText;
    private bool CursedBuffTextAdded;
    private string DivineBuffText;
    public bool CurseFade;

    public bool BobbleBuff;

    public bool canUseCurse;

    // Start is called before the first frame update
    void Start()
    {
        PS = FindObjectOfType<PlayerStats>();
        PC = GetComponent<PlayerController>();
        UIM = FindObjectOfType<UIManager>();
        anim = GetComponent<Animator>();
        WS = FindObjectOfType<WaveSpawner>();
        playerHealth = FindObjectOfType<PlayerHpManager>();

        // Concentration deals a base 2 per hit. The 0.22 s tick is stored separately so it can be
        // reset after each hit.
        ConcentrationDamageHolder = 2;
        ConcentrationTick = 0.22f;
        ConcentrationTickMax = ConcentrationTick;
        // The box size is read once from concetrationRadius; only the box centre follows Position
        // each frame.
        radiusConcetration = new Vector2(concetrationRadius.size.x, concetrationRadius.size.y);

        CurseIncreaseRate = 2f;
        CurseDamageMultiplier = 1.5f;
        MaxDivinity = 100f;
        Divinity = 0f;
        DivinityGain = 1f;
        DivinityGainMultiplier = 1.5f;
        DivineShield = false;
        DivineShieldCd = 1f;
        DivineShieldSelfDMG = false;
        // Self-damage starts at 2 health per second and doubles to 4 while Concentration is
        // channelled.
        DivineShieldSelfDmgMultiplierStart = 2f;
        DivineShieldSelfDmgMultiplier = DivineShieldSelfDmgMultiplierStart;
        CurseMax = 100f;
        Curse = 0f;
        Cursed = false;
        BobbleBuff = false;
        // DivinityShieldOff restores this stored value, so speed changes made by other scripts
        // while the shield is up are overwritten when it ends.
        DefaultSpeed = PC.moveSpeed;
        DivinityBuff = false;
        DivinityBuffDamageMultiplier = 1;
        CursedText = "Cursed, ";
        CursedBuffText = "Cursed power, ";
        DivineBuffText = "Divine, ";
        CurseFade = false;
    }

    // Update is called once per frame
    void Update()
    {
        
        

        // canUseCurse is true only below 100 divinity, the same limit the E-key shield check uses.
        if(Divinity >= 100f)
        {
            canUseCurse = false;
        }
        else
        {
            canUseCurse = true;
        }

        point = new Vector2(Position.transform.position.x, Position.transform.position.y);

        if (WS)
        {
            // Recomputed every frame from the loop number. Base 2 on loop 3 gives 6, or 12 while
            // the shield has doubled the base.
            ConcentrationDamage = (int)(ConcentrationDamageHolder * WS.loopCurrent);
        }
        else
        {
            ConcentrationDamage = ConcentrationDamageHolder;
        }
        

        // Divinity gains 1 per second and stops rising while the shield is active.
        if(Divinity < MaxDivinity && !DivineShield)
        {
            Divinity += Time.deltaTime * DivinityGain;
        }

        
        if (Divinity >= 100f && !DivinityBuff)
        {
            // The bonus is the attack at the moment of activation times
            // DivinityBuffDamageMultiplier, so 10 attack becomes 20 with a multiplier of 1. The
            // same stored amount is subtracted when divinity drops below 100, and the DivinityBuff
            // flag keeps the buff from stacking.
            damage = PS.currentAttack;
            PS.currentAttack += damage * DivinityBuffDamageMultiplier;
            DivinityBuff = true;
            UIM.buffText.text = UIM.buffText.text + DivineBuffText;
        }
        else if(Divinity < 100 && DivinityBuff)
        {
            PS.currentAttack -= damage * DivinityBuffDamageMultiplier;
            DivinityBuff = false;
            UIM.buffText.text = UIM.buffText.text.Replace(DivineBuffText, "");
        }

        //Concentration code
        if (Input.GetKey(KeyCode.R) && Divinity > 0f && concentrationCD <= 0)
        {
            // Channelling needs R held, some divinity left and the cooldown expired. Divinity
            // drains 20 per second, so a full 100 lasts 5 s, and reaching 0 starts a 1 s cooldown.
            anim.SetBool("Concentration", true);
            ConcentrationActive = true;
            PC.canMove = false;
            if (ConcentrationActive && ConcentrationTick <= 0f)
            {
                // A hit happens only once the tick timer has run out. Concetration resets the
                // timer to 0.22 s only after hitting an enemy; otherwise the overlap check repeats
                // next frame.
                Concetration();
                // The equality checks apply the doubling and halving once per channel: 2 becomes 4
                // at the first hit and returns to 2 on release.
                if(DivineShieldSelfDmgMultiplier == DivineShieldSelfDmgMultiplierStart)
                {
                    DivineShieldSelfDmgMultiplier *= 2f;
                }
            }
            Divinity -= Time.deltaTime * 20f;
            if(Divinity <= 0f)
            {
                concentrationCD = 1f;
            }

        }
        else
        {
            anim.SetBool("Concentration", false);
            ConcentrationActive = false;
            PC.canMove = true;
            if (DivineShieldSelfDmgMultiplier == DivineShieldSelfDmgMultiplierStart*2) 
            {
                DivineShieldSelfDmgMultiplier /= 2f;
            }
        }

        if(concentrationCD >= 0)
        {
            // Both cooldowns count down by frame time and stop just below zero.
            concentrationCD -= Time.deltaTime;
        }

        //Concentration Damage player Code
        ConcentrationTick -= Time.deltaTime;

        if (DivineShieldCd >= 0)
        {
            DivineShieldCd -= Time.deltaTime;
        }

        //Turning on DivineShield
        if (Input.GetKey(KeyCode.E) && !DivineShield && DivineShieldCd <= 0f && !Cursed && Divinity < 100)
        {
            // The shield needs the cooldown over, no curse and divinity below 100. Turning it on
            // resets the cooldown to 1 s, so the same held E cannot turn it straight back off
            // below.
            DivinityShieldOn();
        }

        //Divine Shield damages player
        if (DivineShieldSelfDMG || Cursed)
        {
            // Health drains by the multiplier each second while the shield or curse is active: 2
            // per second normally, 4 while channelling.
            playerHealth.playerCurrentHealth -= Time.deltaTime * DivineShieldSelfDmgMultiplier;
        }

        //Turning off Divine Shield
        if (Input.GetKey(KeyCode.E) && DivineShield && DivineShieldCd <= 0f)
        {
            // Holding E toggles the shield at most once per second, because each toggle resets
            // DivineShieldCd to 1.
            DivinityShieldOff();
        }

        //Curse stuff
        if (Curse > 0 && Cursed)
        {
            // Curse decays 5 per second while cursed, so a full 100 clears in 20 s. With CurseFade
            // set and the shield down, it decays 1.5 per second instead.
            Curse -= Time.deltaTime * 5f;
        } else if (Curse > 0 && CurseFade && !DivineShield) {
            Curse -= Time.deltaTime * 1.5f;
        }


        if(Curse >= CurseMax)
        {
            // Reaching CurseMax (100) forces the shield off, which also removes its stat changes.
            Cursed = true;
            if (DivineShield)
            {
                DivinityShieldOff();
            }
        }

        if(Curse <= 0 && Cursed)
        {
            Cursed = false;
        }


        if(DivineShield == true)
        {
            // Curse builds 2 per second while shielded, so a shield held from 0 fills it in 50 s.
            Curse += Time.deltaTime * CurseIncreaseRate;
        }


        //Showing if player is cursed
        if(Cursed && !CursedTextAdded)
        {
            // Labels are added by concatenation and removed with string Replace. The flag prevents
            // duplicate appends.
            UIM.debuffText.text = UIM.debuffText.text + CursedText;
            CursedTextAdded = true;
        }
        else if(CursedTextAdded && !Cursed)
        {
            UIM.debuffText.text = UIM.debuffText.text.Replace(CursedText, "");
            CursedTextAdded = false;
        }
    }

    //Divine Shield functions
    public void DivinityShieldOn()
    {
        UIM.buffText.text = UIM.buffText.text + CursedBuffText;
        DivineShield = true;
        // Defence is multiplied by 2.5 and speed by 1.5. Turning the shield off divides defence
        // back, but resets speed to DefaultSpeed instead of dividing.
        PS.currentDefence = PS.currentDefence * 2.5f;
        DivinityGain *= DivinityGainMultiplier;
        PC.moveSpeed = PC.moveSpeed * 1.5f;
        DivineShieldCd = 1f;
        DivineShieldSelfDMG = true;
        // Doubles Concentration's base damage. The integer division in DivinityShieldOff halves it
        // back, so 4 returns to 2.
        ConcentrationDamageHolder *= 2;
        // Attack at activation is stored so the same 1.5× bonus can be removed later: 10 attack
        // gains 15 to reach 25, then returns to 10.
        damageCurse = PS.currentAttack;
        PS.currentAttack += damageCurse * CurseDamageMultiplier;
        anim.SetBool("DivinityShield", true);
    }

    public void DivinityShieldOff()
    {
        UIM.buffText.text = UIM.buffText.text.Replace(CursedBuffText, "");
        DivineShield = false;
        PS.currentDefence = PS.currentDefence / 2.5f;
        DivinityGain /= DivinityGainMultiplier;
        PC.moveSpeed = DefaultSpeed;
        DivineShieldCd = 1f;
        DivineShieldSelfDMG = false;
        ConcentrationDamageHolder /= 2;
        PS.currentAttack -= damageCurse * CurseDamageMultiplier;
        anim.SetBool("DivinityShield", false);
    }

    //Euipment
    public void DropBobble(Vector3 Position)
    {
        // No bobble drops while the shield is active.
        if (!DivineShield)
        {
            Instantiate(DivineBobble, Position, transform.rotation);
        }
    }

    
    //Concentration Functions
    public void Concetration()
    {
        // Each overlapping collider tagged Enemy takes ConcentrationDamage and gets a burst effect
        // and a damage number.
        Collider2D[] colliders = Physics2D.OverlapBoxAll(point, radiusConcetration, 0);
        foreach (Collider2D coll in colliders)
        {
            if (coll.gameObject.tag.Equals("Enemy"))
            {
                SoundManager.PlaySound("Impact");
                coll.gameObject.GetComponent<EnemyHP>().HurtEnemy(ConcentrationDamage);
                Instantiate(damageBurstGreen, coll.gameObject.transform.position, coll.gameObject.transform.rotation);
                Instantiate(damageNumber, coll.gameObject.transform.position, Quaternion.Euler(Vector3.zero)).GetComponent<FloatingNumbers>().damageNumber = ConcentrationDamage;
                ConcentrationTick = ConcentrationTickMax;
            }
        }
    }
}
