/*
 * Drives the spell icon panel for the chosen character. Start shows the knight panel for index 0
 * or the archer panel for index 1, and Update refreshes the icons and tooltip text every frame
 * from the spell and controller components. Cooldown sweeps an icon's fill over the cooldown time,
 * CanUse covers an icon when the resource is short, and Using shows an active-effect image only
 * while its flag is on. Any reference that is missing or destroyed is looked up again at the start
 * of each Update.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class SpellLogos : MonoBehaviour
{
    public Image ArcherSpellDash, ArcherSpellArrows, ArcherSpellArrowsResource, KnightSpellCurseEffect, KnightSpellConcetration, KnightSpellConcetrationEffect, KnightSpellCursedConcetrationEffect, KnightSpellCursedConcetration, KnightSpellCurseCanUse;

    characterSelection CharNum;
    
    public GameObject ArcherSpellHolder, KnightSpellHolder;

    public PlayerController PC;
    KnightSpells KS;
    Archer AS;
    public TextMeshProUGUI spellText1, spellText2;

    // Start is called before the first frame update
    void Start()
    {
        AS = FindObjectOfType<Archer>();
        KS = FindObjectOfType<KnightSpells>();
        PC = FindObjectOfType<PlayerController>();
        CharNum = FindObjectOfType<characterSelection>();
        if (CharNum.index == 0)
        {
            ArcherSpellHolder.active = false;
            KnightSpellHolder.active = true;
            KnightSpellCursedConcetrationEffect.enabled = false;
            KnightSpellCursedConcetration.enabled = false;
        }
        if (CharNum.index == 1)
        {
            ArcherSpellHolder.active = true;
            KnightSpellHolder.active = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!CharNum)
        {
            CharNum = FindObjectOfType<characterSelection>();
        }
        if (!KS)
        {
            KS = FindObjectOfType<KnightSpells>();
        }
        if (!AS)
        {
            AS = FindObjectOfType<Archer>();
        }
        if (!PC)
        {
            PC = FindObjectOfType<PlayerController>();
        }

        
        // The archer's arrow icon gets both the cooldown sweep and the shortage overlay, while the
        // dash icon follows the controller's dash cooldown.
        if (CharNum.index == 1)
        {            
            Cooldown(AS.isArrowsCd, ArcherSpellArrows, AS.ArrowSpellCd);
            CanUse(AS.canArrows, ArcherSpellArrowsResource, AS.isArrowsCd);


            Cooldown(PC.isDashCd, ArcherSpellDash, PC.dashCD);
            spellText1.text = "Nimble jump" + "\n" + "Dashes you forward" + "\n" + "Cooldown: 2 seconds";
            spellText2.text = "Multi shot" + "\n" + "Shoot 5 arrows that explode on impact or after set time" + "\n" + "Cooldown: 5 seconds" + "\n" + "Cost: " + AS.oilMax + " oil";
        }       
        else if(CharNum.index == 0)
        {
            spellText1.text = "Curse form" + "\n" + "Gives you speed, attack damage, armor" + "\n" + "Damages you over time";
            spellText2.text = "Concetration" + "\n" + "Damage enemies around you" + "\n" + "Cost: 20 divinity per second";
            Using(KS.DivineShield, KnightSpellCurseEffect);           
            CanUse(KS.canUseCurse, KnightSpellCurseCanUse, false);
            // While DivineShield is on, the cursed concentration icon and its effect image replace
            // the normal ones.
            if(KS.DivineShield == true)
            {
                KnightSpellConcetration.enabled = false;
                KnightSpellCursedConcetration.enabled = true;
                Using(KS.ConcentrationActive, KnightSpellCursedConcetrationEffect);
            }
            else
            {
                KnightSpellConcetration.enabled = true;
                KnightSpellCursedConcetration.enabled = false;
                Using(KS.ConcentrationActive, KnightSpellConcetrationEffect);
            }


        }
    }

    /// <summary>
    /// Fill grows by deltaTime / CDtime, so with CDtime 5 it gains 0.2 per second and reaches 1
    /// after 5 seconds, where it snaps back to 0; it is also held at 0 whenever no cooldown is
    /// running.
    /// </summary>
    private void Cooldown(bool isCd, Image Spell, float CDtime)
    {
        if (isCd == true)
        {
            Spell.fillAmount += 1.0f / CDtime * Time.deltaTime;
        }

        if (Spell.fillAmount >= 1.0f || isCd == false)
        {
            Spell.fillAmount = 0;
        }
    }

    /// <summary>
    /// The overlay is full when the spell can't be used and isn't cooling down, and cleared when it
    /// can be used; it is left as it is when the spell is unusable during a cooldown.
    /// </summary>
    void CanUse(bool canUse, Image notEnoughResource, bool isCd)
    {
        if(canUse == false && isCd == false)
        {
            notEnoughResource.fillAmount = 1.0f;
        }
        else if(canUse == true)
        {
            notEnoughResource.fillAmount = 0.0f;
        }
    }

    void Using(bool isOn, Image OnEffect)
    {
        if(isOn == true)
        {
            OnEffect.enabled = true;
        }
        else
        {
            OnEffect.enabled = false;
        }
    }

}
