using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests : SceneTest
{
    [Fact]
    public void StartBuildsTheSlotsGivesTheKitAndSavesAfterFourSeconds()
    {
        InventoryController inventory = Program.Arena();
        Loop.Step();

        Assert.Equal(25, inventory.Slots.Count);
        Assert.Equal(new[] { "axe", "pick" }, inventory.Item.Where(i => i.itemName != null).Select(i => i.itemName));
        Assert.False(PlayerPrefs.HasKey("ItemId_0"));

        Loop.Run(4);
        Assert.Equal(4, PlayerPrefs.GetInt("ItemId_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("ItemValue_1"));
    }
}
