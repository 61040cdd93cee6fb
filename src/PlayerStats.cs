/*
 * Loads the selected character's base HP, attack and defence from the inspector-filled Characters
 * array, indexed by characterSelection.index, and keeps them as start values for RestartStats. HP
 * is also written to PlayerHpManager as both max and current, so the result is the same whichever
 * Start runs first.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using OPS.AntiCheat.Field;
using OPS.AntiCheat.Prefs;

public class PlayerStats : MonoBehaviour
{
    public CharacterMenu[] Characters;
    /// <summary>
    /// Score is held in the ProtectedInt32 type from OPS.AntiCheat; plain ints are assigned and
    /// added to it.
    /// </summary>
    public ProtectedInt32 currentScore;
    public float currentHP;
    public float currentAttack;
    public float currentDefence;
    private PlayerHpManager playerHealth;
    public float StartHP;
    public float StartAttack;
    public float StartDefence;
    public float moveSpeed;
    private characterSelection CharacterNumber;
    

    // Start is called before the first frame update
    void Start()
    {
        CharacterNumber = FindObjectOfType<characterSelection>();
        playerHealth = FindObjectOfType<PlayerHpManager>();
        currentScore =0;
        // The index must be within Characters; otherwise this throws IndexOutOfRangeException and
        // the remaining stats are not set.
        currentAttack = Characters[CharacterNumber.index].currentAttack;
        currentDefence = Characters[CharacterNumber.index].currentDefence;
        currentHP = Characters[CharacterNumber.index].currentHP;
        playerHealth.playerMaxHealth = currentHP;
        playerHealth.playerCurrentHealth = currentHP;
        StartAttack = Characters[CharacterNumber.index].currentAttack;
        StartDefence = Characters[CharacterNumber.index].currentDefence;
        StartHP = Characters[CharacterNumber.index].currentHP;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AddScore(int scoreToAdd)
    {
        currentScore += scoreToAdd;
    }

    public void RestartStats()
    {
        currentScore = 0;
        currentAttack = StartAttack;
        currentDefence = StartDefence;
        currentHP = StartHP;
        playerHealth.playerMaxHealth = currentHP;
        playerHealth.playerCurrentHealth = currentHP;
    }

    /// <summary>
    /// Marked Serializable so the per-character values can be edited in the inspector.
    /// </summary>
    [Serializable]
    public class CharacterMenu
    {
        //  Character Menu
        public float currentHP;
        public float currentAttack;
        public float currentDefence;
    }
}
