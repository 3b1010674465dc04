/*
 * Drives the profile panel through text commands sent to Host.Run and checks the screen text each
 * command returns, together with SaveManager state. Every test starts from the fresh scene that
 * SceneTest builds in its own temporary folder, where only profile 0 exists. Tests that call
 * Host.Build rebuild the scene from that folder, so a passing check afterwards means the change
 * was saved and read back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ProfileScreenTests : SceneTest
{
    /// <summary>
    /// Sends the commands in order and returns only the screen text from the last one, so a check
    /// sees the state after the whole sequence; with no commands it returns null.
    /// </summary>
    static string Run(params string[] commands)
    {
        string screen = null;
        foreach (string command in commands) screen = Host.Run(command);
        return screen;
    }

    [Fact]
    public void TouchingTheAvatarOpensOnePanelWithTheProfiles()
    {
        // With a second profile present, Slot0 shows profile 0 with an empty name as the yellow
        // button, and Slot1 shows the new name.
        SaveManager.newProfile("Борис");
        string screen = Run("touch Avatar");
        Assert.Contains("sound panel_appear", screen);
        Assert.Contains("sprite Avatar ava_0", screen);
        Assert.Contains("button Slot0 \"\" yellow", screen);
        Assert.Contains("text Slot1 \"Борис\"", screen);
        Assert.Contains("button DeleteButton \"Удалить\" white", screen);
        Assert.DoesNotContain("LoadButton", screen);

        // A second touch while the panel is open plays no sound and, as the next line checks,
        // leaves exactly one panel clone in the scene.
        Assert.DoesNotContain("sound", Run("touch Avatar"));
        Assert.Single(Engine.Objects, g => g.name == "Profile(Clone)");
    }

    [Fact]
    public void TouchingAnythingElseOpensNoPanel()
    {
        Assert.DoesNotContain("Slot0", Run("touch Background"));
    }

    [Fact]
    public void CreateInAnEmptySlotPutsTheNewProfileThere()
    {
        // In a fresh scene Slot1 holds no profile, so the action button offers creation instead of
        // loading.
        string screen = Run("touch Avatar", "press Slot1");
        Assert.Contains("button LoadButton \"Создать\"", screen);
        screen = Run("press LoadButton");
        Assert.Contains("button CancelButton", screen);
        // Once the typed name is confirmed, the slot holds a profile and the same button turns
        // into the load action.
        screen = Run("type Анна", "press OkButton");
        Assert.Contains("text Slot1 \"Анна\"", screen);
        Assert.Contains("button LoadButton \"Загрузить\"", screen);
        Assert.Contains("Анна", SaveManager.ProfileList.Values.Select(p => p.Name));
    }

    [Fact]
    public void LoadSwitchesProfileHidesThePanelAndLastsToTheNextStart()
    {
        int id = SaveManager.newProfile("Борис");
        string screen = Run("touch Avatar", "press Slot1", "press LoadButton");
        Assert.Contains("sound panel_disappear", screen);
        Assert.DoesNotContain("Slot", screen);
        Assert.Contains("player \"Борис\"", screen);
        // Rebuilding acts as a restart, so the loaded profile must come back as the current one.
        Host.Build();
        Assert.Equal(id, SaveManager.CurrentProfile.ID);
        Assert.Contains("button Slot1 \"\" yellow", Run("touch Avatar"));
    }

    [Fact]
    public void RenameRenamesTheProfileAndThePlayer()
    {
        // With no slot pressed, renaming applies to the current profile in Slot0.
        string screen = Run("touch Avatar", "press RenameButton", "type Вера", "press OkButton");
        Assert.Contains("text Slot0 \"Вера\"", screen);
        Assert.Contains("player \"Вера\"", screen);
        Host.Build();
        Assert.Equal("Вера", SaveManager.CurrentProfile.Name);
    }

    [Fact]
    public void DeleteAsksFirstAndTheLastProfileMustBeReplaced()
    {
        SaveManager.newProfile("Борис");
        string screen = Run("touch Avatar", "press Slot1", "press DeleteButton");
        Assert.Contains("text Message \"Удалить этот профиль?\"", screen);
        screen = Run("press NegativeButton");
        Assert.Contains("text Slot1 \"Борис\"", screen);

        // After the negative answer the panel stays open with Slot1 still selected, so delete can
        // be pressed again directly.
        screen = Run("press DeleteButton", "press PositiveButton");
        Assert.Contains("text Slot1 \"\"", screen);
        Assert.Contains("button CloseButton", screen);
        Assert.Equal(new[] { 0 }, SaveManager.ProfileList.Keys);

        // Deleting the only remaining profile leaves no way to close or cancel, only the name
        // prompt's OkButton.
        screen = Run("press Slot0", "press DeleteButton", "press PositiveButton");
        Assert.DoesNotContain("CloseButton", screen);
        Assert.Contains("button OkButton", screen);
        Assert.DoesNotContain("CancelButton", screen);
    }

    [Fact]
    public void CloseHidesThePanelAndTheAvatarOpensItAgain()
    {
        string screen = Run("touch Avatar", "press CloseButton");
        Assert.Contains("sound panel_disappear", screen);
        Assert.DoesNotContain("Slot0", screen);
        Assert.Contains("Slot0", Run("touch Avatar"));
    }

    [Fact]
    public void TheNameCursorStandsBesideTheCaret()
    {
        // Three typed characters put the caret at three character widths, and the cursor sits 4
        // units to its right.
        Run("touch Avatar", "press RenameButton", "type abc");
        Transform caret = Find("TextField - caret").transform;
        Assert.Equal(caret.localPosition.x + 4, Find("Cursor").transform.localPosition.x);
        Assert.Equal(3 * UITextField.CharWidth, caret.localPosition.x);

        // A bare field built outside the panel; the first wait runs the cursor before the field
        // has a UITextField, and the second checks that it follows the field once one is added.
        GameObject field = new GameObject("TextField");
        GameObject cursor = new GameObject("Cursor");
        cursor.transform.parent = field.transform;
        cursor.AddComponent<FieldCursor>();
        Run("wait 1");
        field.AddComponent<UITextField>().Text = "ab";
        Run("wait 1");
        Assert.Equal(2 * UITextField.CharWidth + 4, cursor.transform.localPosition.x);
    }
}
