/*
 * Checks the armory controller through its public fields and handlers: ranking up from experience,
 * the item popup, buying with points or getting an owned item again, and switching layers and
 * fields. Each test builds the scene with Armory() and stores PlayerPrefs values before the first
 * Loop.Step, so they are in place when the controller starts. A bought item is marked with 1 in
 * ZPlayerPrefs under its name, as "sword" and "helmet" are here, and such a mark turns the buy
 * button into Get.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArmoryTests : SceneTest
{
    /// <summary>
    /// Reads the text of one popup child; the tests use child 1 for the item's name and child 2 for
    /// its stat line.
    /// </summary>
    static string Stat(ArmoryController armory, int child) => armory.popup.transform.GetChild(child).GetComponent<Text>().text;

    [Fact]
    public void EnoughExpRaisesTheRankAtStart()
    {
        ArmoryController armory = Armory();
        // 120 Exp is enough for one rank: Rank becomes 2, Exp returns to 0 and the second open
        // layer replaces the first.
        PlayerPrefs.SetFloat("Exp", 120);
        Loop.Step();

        Assert.Equal(2, PlayerPrefs.GetFloat("Rank"));
        Assert.Equal(0, PlayerPrefs.GetFloat("Exp"));
        Assert.False(armory.openLayers[0].activeSelf);
        Assert.True(armory.openLayers[1].activeSelf);
        Assert.Equal("2", armory.expBar.levelText.text);
    }

    [Fact]
    public void ThePopupShowsTheItemAndHowToGetIt()
    {
        ArmoryController armory = Armory();
        Loop.Step();

        // With no Points stored, item 6 shows its price "Buy: 100" and the buy-for-real button.
        armory.OnOpenItem(6);
        Assert.True(armory.popupObj.activeSelf && armory.buyForReal.activeSelf);
        Assert.Equal("sword", armory.popup.transform.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal(("sword", "damage: 30", "Buy: 100"), (Stat(armory, 1), Stat(armory, 2), armory.buyText.text));

        // The helmet mark makes item 11 offer Get and hides buying for real.
        ZPlayerPrefs.SetInt("helmet", 1);
        armory.OnOpenItem(11);
        Assert.Equal(("armor: 5", "Get"), (Stat(armory, 2), armory.buyText.text));
        Assert.False(armory.buyForReal.activeSelf);

        armory.OnOpenItem(0);
        Assert.False(armory.buyText.transform.parent.gameObject.activeSelf);

        armory.OnOpenItem(6);
        // With 0 points the 100-point sword is not bought: points and inventory stay as they were.
        armory.OpenItem();
        Assert.Equal("0", armory.pointsText.text);
        Assert.Empty(Held(armory.inventory, 6));
    }

    [Fact]
    public void OpenItemBuysWithPointsThenGetsItAgainForNothing()
    {
        ArmoryController armory = Armory();
        PlayerPrefs.SetFloat("Points", 130);
        Loop.Step();

        armory.OnOpenItem(6);
        // 130 − 100 leaves 30 points, and the sword is both marked and put into the inventory.
        armory.OpenItem();
        Assert.Equal(30, armory.Points);
        Assert.Equal("30", armory.pointsText.text);
        Assert.Equal(1, ZPlayerPrefs.GetInt("sword"));
        Assert.Single(Held(armory.inventory, 6));

        // After its slot is emptied by hand, opening the owned sword again gives it back with the
        // points still at 30.
        armory.inventory.Item[armory.inventory.Item.FindIndex(i => i.itemId == 6)] = new Item();
        armory.OpenItem();
        Assert.Single(Held(armory.inventory, 6));
        Assert.Equal(30, armory.Points);

        armory.OnOpenItem(10);
        armory.OpenItem();
        armory.OnBuyForReal();
        Assert.Empty(Held(armory.inventory, 10));
        Assert.Equal(30, PlayerPrefs.GetFloat("Points"));
    }

    [Fact]
    public void TheArmoryOpensClosesAndTurnsItsFields()
    {
        ArmoryController armory = Armory();
        PlayerPrefs.SetFloat("Exp", 350);
        Loop.Step();
        // Rank is rewritten after the start-up frame, so OnOpenArmory reads Rank 4 and shows only
        // the fourth layer.
        PlayerPrefs.SetFloat("Rank", 4);

        armory.OnOpenArmory();
        Assert.True(armory.armoryLayer.activeSelf);
        Assert.Equal((false, false, false, true), (armory.openLayers[0].activeSelf, armory.openLayers[1].activeSelf, armory.openLayers[2].activeSelf, armory.openLayers[3].activeSelf));
        armory.OnCloseArmory();
        Assert.False(armory.armoryLayer.activeSelf);

        // Each OnLeftRight swaps the shown field and arrow buttons, so a second call restores the
        // first state.
        armory.OnLeftRight();
        Assert.Equal((true, false, true, false), (armory.leftButton.activeSelf, armory.stoneField.activeSelf, armory.metallField.activeSelf, armory.rightButton.activeSelf));
        armory.OnLeftRight();
        Assert.Equal((false, true, false, true), (armory.leftButton.activeSelf, armory.stoneField.activeSelf, armory.metallField.activeSelf, armory.rightButton.activeSelf));

        var button = Program.Make("Button", armory.gameObject, typeof(Text));
        armory.OnChekForBuy(button, 6);
        Assert.Equal("Get", button.GetComponent<Text>().text);
    }

    [Fact]
    public void UpdateAterBuyRanksUpOnTheExpHeld()
    {
        ArmoryController armory = Armory();
        PlayerPrefs.SetFloat("Points", 70);
        Loop.Step();
        // Exp is set on the controller rather than in PlayerPrefs, and UpdateAterBuy ranks up from
        // those 100 while the 70 points stay.
        armory.Exp = 100;

        armory.UpdateAterBuy();
        Assert.Equal(2, PlayerPrefs.GetFloat("Rank"));
        Assert.Equal(0, PlayerPrefs.GetFloat("Exp"));
        Assert.Equal(70, armory.Points);
        Assert.Equal("2", armory.expBar.levelText.text);
        Assert.Equal(0.5f, armory.expBar.bar.fillAmount);
    }
}
