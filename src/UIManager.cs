/*
 * Refreshes the play interface every frame: the resource text for the chosen class, the health bar
 * and text from the HP manager, and the score from PlayerStats. Pressing P hides the shop button,
 * opens the upgrade menu and pauses time through StopTime.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIManager : MonoBehaviour
{
    public Slider healthBar; //HEALTH SLIDER 

    public TextMeshProUGUI HPText; //HEALTH TEXT

    private static bool UIExists;

    public TextMeshProUGUI buffText; //BUFF TEXT

    public TextMeshProUGUI debuffText; //DEBUFF TEXT

    public TextMeshProUGUI resourceText; //DIVINITY / CURSE TEXT
    public TextMeshProUGUI levelText; //LEVEL UP TEXT

    public TextMeshProUGUI scoreText;

    private PlayerStats thePS; //CALLING PLAYER STATS SCRIPT

    private PlayerHpManager playerHP;
    public KnightSpells KS;
    Archer archerInfo;
    public characterSelection Character;
    public Button ShopButton;
    public GameObject statUpMenu;
    // Start is called before the first frame update
    void Start()
    {
        archerInfo = FindObjectOfType<Archer>();
        Character = FindObjectOfType<characterSelection>();
        KS = FindObjectOfType<KnightSpells>();
        if (!UIExists)
        {
            UIExists = true;
        }

        // PlayerStats must sit on this same object, while the other references are searched for
        // across the whole scene.
        thePS = GetComponent<PlayerStats>(); //GETTING THE PLAYER STATS SCRIPT

        playerHP = FindObjectOfType<PlayerHpManager>(); //GETTING THE SCRIPT: PLAYER HP MANAGER 
    }

    // Update is called once per frame
    void Update()
    {
     
        if (Input.GetKeyDown(KeyCode.P))
        {
            ShopButton.gameObject.SetActive(false);
            statUpMenu.gameObject.SetActive(true);
            StopTime.TimeStop();
        }
            
            // Index 0 shows the knight's divinity and curse, truncated to whole numbers, and index
            // 1 shows the archer's arrows and oil.
            if (Character.index == 0)
        {
            resourceText.text = "Divinity: " + (int)KS.Divinity + "/" + KS.MaxDivinity + "\nCurse: " + (int)KS.Curse + "/" + KS.CurseMax;
        }
        if (Character.index == 1)
        {
            resourceText.text = "Arrows: " + archerInfo.arrow + "/" + archerInfo.arrowMax + "\nOil: " + archerInfo.oil + "/" + archerInfo.oilMax;
        }

        // The maximum is set before the value because a Slider clamps its value to its range;
        // doing it the other way round while health rises from 100 to 150 would clip the bar at
        // 100.
        healthBar.maxValue = playerHP.playerMaxHealth;
        healthBar.value = playerHP.playerCurrentHealth; //ADJUSTING THE SLIDER TO THE CURRENT HP
        HPText.text = "HP: " + (int)playerHP.playerCurrentHealth + "/" + playerHP.playerMaxHealth; //UPDATES THE TEXT TO THE CURRENT HP VLAUE
        scoreText.text = "Score: " + thePS.currentScore; //UPDATES THE SCORE DURING PLAYING
    }
}
