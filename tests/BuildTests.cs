/*
 * Two xUnit checks of game screens. One builds the tavern rest dialog as a prefab, instantiates
 * it, fills it through Initialize and closes it with its Yes button. The other expects the booted
 * host to land on the main menu with its gem text and daily button.
 */
using UnityEngine;
using Xunit;

public class BuildTests
{
    [Fact]
    public void TavernRestDialogShowsItsTextsAndClosesOnYes()
    {
        TestGame.Fresh();
        GameObject prefab = EngineHost.NewPrefab("CanvasHealTavern");
        CanvasHealTavern dialog = prefab.AddComponent<CanvasHealTavern>();
        dialog.Description = TestGame.Text(dialog, "Description");
        dialog.TextHeal = TestGame.Text(dialog, "TextHeal");
        dialog.TextPrice = TestGame.Text(dialog, "TextPrice");
        dialog.YesButton = TestGame.Button(dialog, "Yes");
        dialog.YesText = TestGame.Text(dialog.YesButton, "YesText");
        dialog.NoButton = TestGame.Button(dialog, "No");
        dialog.NoText = TestGame.Text(dialog.NoButton, "NoText");

        // Instantiate copies the prefab's whole tree and repoints the copy's Text and Button
        // fields at their copies when they lie inside that tree, so the calls below touch only the
        // clone.
        CanvasHealTavern shown = Object.Instantiate(dialog);
        bool rested = false;
        shown.Initialize(() => rested = true, null);

        Assert.Equal("Yes", shown.YesText.text);
        Assert.Equal("No", shown.NoText.text);
        Assert.NotEqual("TAVERN_REST_DESC", shown.Description.text);
        Assert.Equal("- 15", shown.TextPrice.text);
        Assert.Equal("+ 40", shown.TextHeal.text);

        shown.YesButton.Click();
        Assert.True(rested);
        // Destroy only queues, so the copy is expected to be gone only after a Step; it then
        // compares equal to null by the stub's rule for destroyed objects, while the prefab does
        // not.
        EngineHost.Step();
        Assert.True(shown == null);
        Assert.False(dialog == null);
    }

    [Fact]
    public void HostStartBuildsTheMainMenu()
    {
        TestGame.Boot();
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(PlayerGameplay.Instance.Gems.ToString(), MainMenuScene.Instance.TextGem.text);
        Assert.NotNull(GameObject.Find("ButtonDaily"));
    }
}
