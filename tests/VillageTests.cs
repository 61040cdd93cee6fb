/*
 * Covers the village: villager dialogue opened by releasing Space in range, the villager's
 * walk-and-wait cycle, quest text shown through dialogueManager, and the exit trigger that loads
 * another scene. To move a villager into or out of range, tests shift both it and the object named
 * Talk to the same spot. Dialogue is advanced with Key presses, and the results are read from
 * dialogueManager and VillagerMovement.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class VillageTests : Play
{
    [Fact]
    public void ReleasingSpaceBesideAVillagerShowsItsLinesOneByOneAndStopsItUntilTheEnd()
    {
        Host.LoadScene("Village");
        Frames();
        var manager = Find<dialogueManager>();
        var villager = Find<VillagerMovement>();
        // The villager starts out of reach, so Space opens nothing until it is moved to (1.5,0).
        Key(KeyCode.Space);
        Assert.False(manager.dialogActive);
        villager.transform.position = new Vector3(1.5f, 0f, 0f);
        Named("Talk").transform.position = villager.transform.position;
        Frames();
        Key(KeyCode.Space);
        Assert.True(manager.dBox.activeSelf);
        Assert.Equal("Welcome to the village, hero.", manager.dText.text);
        Assert.False(villager.canMove);
        // During dialogue the villager is held still with zero velocity.
        Frames(30);
        Assert.Equal(Vector2.zero, villager.GetComponent<Rigidbody2D>().velocity);
        Key(KeyCode.Space);
        Assert.Equal("The arena lies to the east.", manager.dText.text);
        // The last two presses run out the lines and close the box; two frames later the villager
        // may move again.
        Key(KeyCode.Space);
        Key(KeyCode.Space);
        Assert.False(manager.dialogActive || manager.dBox.activeSelf);
        Frames(2);
        Assert.False(manager.dialogActive);
        Assert.True(villager.canMove);
        // Coming back into range on the very frame Space is released still opens the dialogue.
        villager.transform.position = new Vector3(9f, 0f, 0f);
        Named("Talk").transform.position = villager.transform.position;
        // Space is held while the villager is out of reach and released only after it is moved
        // back within range.
        Host.Hold(KeyCode.Space);
        Frames();
        villager.transform.position = new Vector3(1.5f, 0f, 0f);
        Named("Talk").transform.position = villager.transform.position;
        Host.Release(KeyCode.Space);
        Frames();
        Assert.True(manager.dialogActive);
    }

    [Fact]
    public void VillagerWalksForItsWalkTimeOrUntilItLeavesItsZoneThenWaits()
    {
        Host.LoadScene("Village");
        var villager = Find<VillagerMovement>();
        var body = villager.GetComponent<Rigidbody2D>();
        Frames(2);
        // The villager walks at speed 1 for between 1.1 and 2.1 s, stops, and is still waiting at
        // 2.8 s.
        Assert.True(villager.isWalking);
        Assert.Equal(1f, body.velocity.magnitude);
        Seconds(1.1f);
        Assert.Equal(1f, body.velocity.magnitude);
        Seconds(1f);
        Assert.False(villager.isWalking);
        Seconds(0.1f);
        Assert.Equal(Vector2.zero, body.velocity);
        Seconds(0.6f);
        Assert.False(villager.isWalking);
        // From (3,0) it walks again by 3.2 s, and moving it 3 units further along its heading
        // takes it out of its zone, which stops it at once.
        villager.transform.position = new Vector3(3f, 0f, 0f);
        Seconds(0.4f);
        Assert.True(villager.isWalking);
        villager.transform.position = new Vector3(3f, 0f, 0f) + (Vector3)body.velocity * 3f;
        Frames();
        Assert.False(villager.isWalking);
    }

    [Fact]
    public void QuestsShowTheirTextThroughTheDialogueAndEndingOneMarksItDone()
    {
        Host.LoadScene("Village");
        Frames();
        var quest = Find<QuestObject>();
        // Starting the quest shows its text in the dialogue box, and Space closes it.
        quest.StartQuest();
        Assert.Equal("Clear the arena of slimes.", Find<dialogueManager>().dText.text);
        Key(KeyCode.Space);
        Assert.False(Find<dialogueManager>().dialogActive);
        // Ending the quest shows its closing line, marks entry 0 done and deactivates the quest
        // object.
        quest.EndQuest();
        Assert.Equal("The slimes are gone. Thank you!", Find<dialogueManager>().dText.text);
        Assert.True(quest.theQM.questCompleted[0]);
        Assert.False(quest.gameObject.activeSelf);
    }

    [Fact]
    public void EnteringTheExitAsPlayerLoadsItsLevelAndHandsOnTheExitPoint()
    {
        Host.LoadScene("Village");
        Frames();
        var player = Find<PlayerController>();
        // With the exit on an object named Hero, nothing loads.
        Named("Exit").transform.position = new Vector3(0f, 0f, 0f);
        player.name = "Hero";
        Frames();
        Assert.Equal("Village", Host.ActiveScene);
        Named("Exit").transform.position = new Vector3(5f, 0f, 0f);
        Frames();
        // Named Player, the object triggers the exit, which loads Arena and passes on the start
        // point Village Gate.
        player.name = "Player";
        Named("Exit").transform.position = Vector3.zero;
        Frames();
        Assert.Equal("Village Gate", player.startPoint);
        Assert.Equal("Arena", Host.ActiveScene);
    }
}
