/*
 * Runs the coin shop: three base upgrades change player stats for fixed prices, and three one-time
 * specials apply class-specific changes to the knight or the archer. The player starts with 5
 * coins, and each purchase checks the balance, applies the change and subtracts the price. Update
 * rewrites all labels every frame and also sets the special prices for the chosen class, so the
 * SpecialUp methods see prices of 0 until the first Update has run. Opening the menu hides the
 * play interface and sets timeScale to 0, and closing restores both.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class StatsUP : MonoBehaviour
{
    PlayerStats PS;
    PlayerHpManager PHP;
    PlayerController PC;
    public GameObject playerUI, statUPMenu;
    public EnemyHP Enemy;

    public float DEFtoADD, HPtoADD, DMGtoADD;
    public int coins;
    KnightSpells KS;
    characterSelection ChN;
    Archer Archer;
    public bool ArrowUpgrade, FireArrowUpgrade;

    public TextMeshProUGUI HPtext, DMGtext, DEFtext, CoinsText, Special1Text, Special2Text, Special3Text, Special1HoverText, Special2HoverText, Special3HoverText, coinsTextWhilePlaying;

    private bool Special1Taken, Special2Taken, Special3Taken;

    

    public Button SpecialButton1, SpecialButton2, SpecialButton3;

    int Special1Cost, Special2Cost, Special3Cost;
    // Start is called before the first frame update
    void Start()
    {
        Archer = FindObjectOfType<Archer>();
        
        KS = FindObjectOfType<KnightSpells>();
        ChN = FindObjectOfType<characterSelection>();
        PHP = FindObjectOfType<PlayerHpManager>();
        PS = FindObjectOfType<PlayerStats>();
        PC = FindObjectOfType<PlayerController>();

        DMGtoADD = 5;
        HPtoADD = 50;
        DEFtoADD = 1.1f;
        coins = 5;
    }

    // Update is called once per frame
    void Update()
    {
        // The costs in these labels are written out by hand and match the amounts that DamageUP,
        // MaxHPUP and DefenseUP subtract.
        HPtext.text = "Health +"+ HPtoADD + "\n"+ "Cost:2";
        DMGtext.text = "Damage +" + DMGtoADD + "\n" + "Cost:1";
        DEFtext.text = "Defence *" + DEFtoADD + "\n" + "Cost:1";
        CoinsText.text = "You have " + coins + " coins";
        coinsTextWhilePlaying.text = "Coins: " + coins;

        // Index 0 takes the knight upgrades and index 1 the archer upgrades, matching the
        // components each SpecialUp branch changes.
        if (ChN.index == 0)
        {
            Special1Cost = 7; Special2Cost = 5; Special3Cost = 10;
            Special1Text.text = "Stronger Divinity" + "\n" + "Cost:" + Special1Cost;
            Special2Text.text = "Stronger Curse" + "\n" + "Cost:" + Special2Cost;
            Special3Text.text = "Stronger Divine Bobbles" + "\n" + "Cost:" + Special3Cost;
            Special1HoverText.text = "Max divinity + , Divine form damage +";
            Special2HoverText.text = "Max curse +, Curse form damage +, Curse fades over time, Curse gain increase";
            Special3HoverText.text = "Divine bobbles healing and divinity gains * 2";
        }
        if (ChN.index == 1)
        {
            Special1Cost = 3; Special2Cost = 5; Special3Cost = 6;
            Special1Text.text = "Phantom Arrows" + "\n" + "Cost:" + Special1Cost;
            Special2Text.text = "Infernal Arrows" + "\n" + "Cost:" + Special2Cost;
            Special3Text.text = "Nimble Hands" + "\n" + "Cost:" + Special3Cost;
            Special1HoverText.text = "Arrows penetrate enemies";
            Special2HoverText.text = "Oil cost halved, fire arrow damage increases every loop";
            Special3HoverText.text = "Shooting speed increased";
        }
    }

    public void DamageUP()
    {
        if (coins >= 1)
        {
            PS.currentAttack += DMGtoADD;
            coins -= 1;
        }

    }

    public void MaxHPUP()
    {
        if (coins >= 2)
        {
            PHP.playerMaxHealth += HPtoADD;
            // Raising max health also refills health: 100/100 becomes 150/150, and so does 30/100.
            PHP.playerCurrentHealth = PHP.playerMaxHealth;
            coins -= 2;
        }
    }

    public void DefenseUP()
    {
        if (coins >= 1)
        {
            // The upgrade is multiplicative, so repeated buys compound: defence 10 becomes 11,
            // then 12.1.
            PS.currentDefence = PS.currentDefence * DEFtoADD;
            coins -= 1;
        }
    }

    public void OpenMenu()
    {
        statUPMenu.SetActive(true);
        playerUI.SetActive(false);
        Time.timeScale = 0f;
    }
    public void CloseMenu()
    {
        statUPMenu.SetActive(false);
        playerUI.SetActive(true);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Each special disables its button on purchase so it can be bought only once, and the class
    /// check and balance check are made together.
    /// </summary>
    public void SpecialUp1()
    {
        if (ChN.index == 0 && coins >= Special1Cost )
        {
            SpecialButton1.interactable = false;
            // The current divinity is set to 0 along with the new maximum, so this purchase
            // empties the pool.
            KS.MaxDivinity = 150;
            KS.Divinity = 0;
            KS.DivinityBuffDamageMultiplier = 2;
            coins -= Special1Cost;
        }
        if(ChN.index == 1 && coins >= Special1Cost)
        {
            ArrowUpgrade = true;
            SpecialButton1.interactable = false;
            coins -= Special1Cost;
        }

    }

    public void SpecialUp2()
    {
        if (ChN.index == 0 && coins >= Special2Cost)
        {
            SpecialButton2.interactable = false;
            if (KS.DivineShield == true)
            {
                // An active divine shield is turned off through KS before the curse values change.
                KS.DivinityShieldOff();
            }
            KS.CurseMax = 150;
            KS.CurseFade = true;
            KS.CurseDamageMultiplier = 2.5f;
            KS.CurseIncreaseRate = 4;            
            coins -= Special2Cost;
        }
        if (ChN.index == 1 && coins >= Special2Cost)
        {
            FireArrowUpgrade = true;
            SpecialButton2.interactable = false;            
            coins -= Special2Cost;            
            // Besides setting the shop's own FireArrowUpgrade flag, this tells the archer
            // component directly through UpgradedSpell.
            Archer.UpgradedSpell = true;
        }
    }

    public void SpecialUp3()
    {
        if (ChN.index == 0 && coins >= Special3Cost)
        {
            SpecialButton3.interactable = false;
            KS.BobbleBuff = true;            
            coins -= Special3Cost;
        }
        if(ChN.index == 1 && coins >= Special3Cost)
        {
            SpecialButton3.interactable = false;
            // This assigns a fixed 2 to the controller's archer attack speed rather than scaling
            // the current value.
            PC.attackSpeedArcher = 2f;          
            coins -= Special3Cost;
        }
    }

}
