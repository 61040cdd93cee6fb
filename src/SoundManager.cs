/*
 * Central sound player for the game. Awake loads every clip from Resources into static fields and
 * caches the object's AudioSource. The static PlaySound maps a sound name to a clip and a volume,
 * then plays it as a one-shot on that single shared source. Any script can call PlaySound without
 * a reference, but only after this component's Awake has run in the scene.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// These are static so PlaySound can reach them without an instance; each holds whatever
    /// Resources.Load returned for its path, which is null when no clip exists there.
    /// </summary>
    public static AudioClip playerHitSoundMan, archerDash, playerHitSoundWoman, swing1, swing2, swing3, enemyHit, slimeDie, bowShoot1, bowShoot2, bowShoot3, magmaBoiDie, magmaBoiShoot, bombExplode1, bombSmallSizzle, bombBigSizzle, archerFireSpell, bombExplode2, pickupOil, pickupPotion, pickupArrow, pickupCoin;

    /// <summary>
    /// The one source all sounds share; it must sit on the same GameObject, since Awake fetches it
    /// with GetComponent.
    /// </summary>
    static AudioSource AudioSrc;

    /// <summary>
    /// The Resources paths differ from the names callers pass to PlaySound: the path Hurt feeds the
    /// key HurtMan, and ArcherFireArrow feeds fireArrowSpell.
    /// </summary>
    void Awake()
    {
        playerHitSoundMan = Resources.Load<AudioClip>("Hurt");
        playerHitSoundWoman = Resources.Load<AudioClip>("oofWoman");
        swing1 = Resources.Load<AudioClip>("swing");
        archerDash = Resources.Load<AudioClip>("ArcherDash");
        swing2 = Resources.Load<AudioClip>("swing2");
        swing3 = Resources.Load<AudioClip>("swing3");
        enemyHit = Resources.Load<AudioClip>("Impact");
        slimeDie = Resources.Load<AudioClip>("slimeDeath");
        bowShoot1 = Resources.Load<AudioClip>("bowShoot(1)");
        bowShoot2 = Resources.Load<AudioClip>("bowShoot(2)");
        bowShoot3 = Resources.Load<AudioClip>("bowShoot(3)");
        AudioSrc = GetComponent<AudioSource>();
        magmaBoiDie = Resources.Load<AudioClip>("magmaBoiDie");
        magmaBoiShoot = Resources.Load<AudioClip>("magmaFireballShoot");
        bombExplode1 = Resources.Load<AudioClip>("smallBombBoom");
        bombExplode2 = Resources.Load<AudioClip>("bombBoom");
        archerFireSpell = Resources.Load<AudioClip>("ArcherFireArrow");
        bombBigSizzle = Resources.Load<AudioClip>("bigBomb");
        bombSmallSizzle = Resources.Load<AudioClip>("SmallBomb");
        pickupArrow = Resources.Load<AudioClip>("pickupArrow");
        pickupCoin = Resources.Load<AudioClip>("pickupCoin");
        pickupOil = Resources.Load<AudioClip>("pickupOil");
        pickupPotion = Resources.Load<AudioClip>("pickupPotion");
    }

    /// <summary>
    /// Names are case-sensitive switch keys; a name with no matching case, such as a typo, plays
    /// nothing and throws nothing.
    /// </summary>
    public static void PlaySound(string name)
    {
        switch(name)
        {
            case "pickupPotion":
                // Each case sets the source's volume before PlayOneShot. Because the volume
                // belongs to the shared source, it also applies to one-shots still playing from
                // it, so overlapping sounds take the volume of the latest call.
                AudioSrc.volume = 0.9f;
                AudioSrc.PlayOneShot(pickupPotion);
                break;
            case "pickupOil":
                AudioSrc.volume = 0.7f;
                AudioSrc.PlayOneShot(pickupOil);
                break;
            case "pickupCoin":
                AudioSrc.volume = 0.5f;
                AudioSrc.PlayOneShot(pickupCoin);
                break;
            case "pickupArrow":
                AudioSrc.volume = 0.65f;
                AudioSrc.PlayOneShot(pickupArrow);
                break;
            case "bombExplode2":
                AudioSrc.volume = 0.5f;
                AudioSrc.PlayOneShot(bombExplode2);
                break;
            // fireArrowSpell is the key for the archerFireSpell clip; callers must use the key,
            // not the field name.
            case "fireArrowSpell":
                AudioSrc.volume = 0.9f;
                AudioSrc.PlayOneShot(archerFireSpell);
                break;
            case "bigBombSizzle":
                AudioSrc.volume = 0.5f;
                AudioSrc.PlayOneShot(bombBigSizzle);
                break;
            case "smallBombSizzle":
                AudioSrc.volume = 0.5f;
                AudioSrc.PlayOneShot(bombSmallSizzle);
                break;
            case "swing1":
                AudioSrc.volume = 0.5f;
                AudioSrc.PlayOneShot(swing1);
                break;
            case "swing2":
                AudioSrc.volume = 0.5f;
                AudioSrc.PlayOneShot(swing2);
                break;
            case "swing3":
                AudioSrc.volume = 0.5f;
                AudioSrc.PlayOneShot(swing3);
                break;
            // Other scripts choose between the two hurt keys by the selected character index: 0
            // picks HurtMan and 1 picks HurtWoman.
            case "HurtMan":
                AudioSrc.volume = 0.7f;
                AudioSrc.PlayOneShot(playerHitSoundMan);
                break;
            case "HurtWoman":
                AudioSrc.volume = 0.7f;
                AudioSrc.PlayOneShot(playerHitSoundWoman);
                break;
            case "Impact":
                AudioSrc.volume = 0.7f;
                AudioSrc.PlayOneShot(enemyHit);
                break;
            case "slimeDeath":
                AudioSrc.volume = 0.7f;
                AudioSrc.PlayOneShot(slimeDie);
                break;
            case "bowShoot1":
                AudioSrc.volume = 0.7f;
                AudioSrc.PlayOneShot(bowShoot1);
                break;
            case "bowShoot2":
                AudioSrc.volume = 0.7f;
                AudioSrc.PlayOneShot(bowShoot2);
                break;
            case "bowShoot3":
                AudioSrc.volume = 0.7f;
                AudioSrc.PlayOneShot(bowShoot3);
                break;
            case "archerDash":
                AudioSrc.volume = 0.7f;
                AudioSrc.PlayOneShot(archerDash);
                break;
            // This is the quietest setting here at 0.4; the rest range from 0.5 to 0.9.
            case "magmaBoiDie":
                AudioSrc.volume = 0.4f;
                AudioSrc.PlayOneShot(magmaBoiDie);
                break;
            case "magmaBoiShoot":
                AudioSrc.volume = 0.7f;
                AudioSrc.PlayOneShot(magmaBoiShoot);
                break;
            case "bombExplode1":
                AudioSrc.volume = 0.5f;
                AudioSrc.PlayOneShot(bombExplode1);
                break;
                
        }


    }
}
