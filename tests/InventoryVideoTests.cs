/*
 * Checks two behaviours through the engine host, starting from a fresh test game each time: a
 * class inventory putting dragged items into its slots, and the video scene creating one enemy per
 * monster on a timer. The inventory test builds a prefab with three slots and checks the
 * instantiated copy, because each slot's Tag must point at the clone and not at the prefab. The
 * video test keeps its scene inactive until the data is set, so the scene's start reads a filled
 * monster list.
 */
using UnityEngine;
using Xunit;
using static TestGame;

public class InventoryVideoTests
{
    public InventoryVideoTests()
    {
        // xUnit builds a new instance for each test, so Fresh runs before every fact and no
        // objects carry over between them.
        Fresh();
    }

    private static DragItem Item()
    {
        DragItem item = new GameObject("Item").AddComponent<DragItem>();
        item.Item = new HeroItem();
        return item;
    }

    [Fact]
    public void ItemsFillTheFirstEmptySlotsAndAFullInventoryDropsTheNext()
    {
        ClassInventoryUI prefab = EngineHost.NewPrefab("ClassInventory").AddComponent<ClassInventoryUI>();
        prefab.Slots = new[] { Child<DragSlot>(prefab, "Slot0"), Child<DragSlot>(prefab, "Slot1"), Child<DragSlot>(prefab, "Slot2") };
        ClassInventoryUI inventory = Object.Instantiate(prefab);
        Assert.All(inventory.Slots, s => Assert.Same(inventory, s.Tag));
        // Slot 1 is filled first, so the count starts at 1. The first item goes to slot 0 (count
        // 2) and the second skips slot 1 for slot 2 (count 3). The third finds no empty slot and
        // stays unparented.
        inventory.Slots[1].SetItem(Item());
        DragItem first = Item(), second = Item(), third = Item();
        inventory.SetItem(first);
        Assert.Equal(2, inventory.ItemCount);
        inventory.SetItem(second);
        inventory.SetItem(third);
        Assert.Equal(3, inventory.ItemCount);
        Assert.Equal(new[] { inventory.Slots[0].transform, inventory.Slots[2].transform }, new[] { first.transform.parent, second.transform.parent });
        Assert.Null(third.transform.parent);
    }

    [Fact]
    public void EachMonsterGetsAnEnemyHalfASecondApartThenTheMonstersHide()
    {
        GameObject scene = new GameObject("VideoScene");
        // The scene stays inactive while DataManager and the data are wired, so nothing starts
        // with an empty monster list.
        scene.SetActive(false);
        scene.AddComponent<DataManager>().EnemyPrefab = EngineHost.NewPrefab("Enemy").AddComponent<EnemyView>();
        CreateVideoScene video = scene.AddComponent<CreateVideoScene>();
        video.Datas = new StatsData { Type = 3 };
        GameObject[] monsters = { new GameObject("Slime"), new GameObject("Wolf") };
        foreach (GameObject monster in monsters)
            video.Datas.Monsters.Add(new UnitData { Monster = monster });
        scene.SetActive(true);
        EngineHost.Step();
        EnemyView first = Assert.Single(Object.FindObjectsOfType<EnemyView>());
        Assert.Equal(3, first.Data.TypeEnemy);
        // The monster sits three levels below the enemy view, and its grandparent carries the x
        // offset of 6.
        Assert.Same(first.transform, monsters[0].transform.parent.parent.parent);
        Assert.Equal(new Vector3(6, 0, 0), monsters[0].transform.parent.parent.localPosition);
        // The second enemy has not appeared at 0.45 s but has by 0.55 s, which brackets the
        // half-second gap.
        EngineHost.Run(0.45f);
        Assert.Single(Object.FindObjectsOfType<EnemyView>());
        EngineHost.Run(0.1f);
        Assert.Equal(2, Object.FindObjectsOfType<EnemyView>().Length);
        Assert.True(monsters[1].activeSelf);
        EngineHost.Run(0.5f);
        Assert.False(monsters[0].activeSelf || monsters[1].activeSelf);
    }
}
