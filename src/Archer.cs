/*
 * The archer hero's resources and second spell, beside PlayerController on the archer as
 * KnightSpells is on the knight. Arrows are spent by PlayerController's shot and given back by
 * DroppedArrow; oil is dropped by killed enemies (DropOil) and spent by the multi shot: R shoots
 * five fire arrows fanned about the arrow rotator's direction, then the spell cools down.
 */
using UnityEngine;

public class Archer : MonoBehaviour
{
    public int arrow;
    public int arrowMax;
    public int oil;
    public int oilMax;
    public Arrow fireArrow;
    public GameObject Oil;
    public float ArrowSpellCd;
    private float ArrowSpellCdTimer;
    public bool isArrowsCd;
    public bool canArrows;
    public bool UpgradedSpell;
    private PlayerController PC;

    // Start is called before the first frame update
    void Start()
    {
        PC = GetComponent<PlayerController>();
        ArrowSpellCd = 5f;
    }

    // Update is called once per frame
    void Update()
    {
        // Infernal Arrows halves the oil cost of the multi shot.
        int oilCost = UpgradedSpell ? oilMax / 2 : oilMax;
        canArrows = oil >= oilCost;

        if (Input.GetKeyDown(KeyCode.R) && canArrows && !isArrowsCd)
        {
            for (int i = -2; i <= 2; i++)
            {
                Instantiate(fireArrow, new Vector3(transform.position.x, transform.position.y, 0), PC.arrowRotator.transform.rotation * Quaternion.Euler(0f, 0f, i * 15f));
            }
            SoundManager.PlaySound("fireArrowSpell");
            oil -= oilCost;
            isArrowsCd = true;
            ArrowSpellCdTimer = ArrowSpellCd;
        }

        if (isArrowsCd)
        {
            ArrowSpellCdTimer -= Time.deltaTime;
            if (ArrowSpellCdTimer <= 0f)
            {
                isArrowsCd = false;
            }
        }
    }

    public void DropOil(Vector3 Position)
    {
        Instantiate(Oil, Position, transform.rotation);
    }
}
