// The host's part: does here what the engine would. It makes the scene and the engine's assets (the
// profile panel prefab, blank placeholder art and sounds), then reads one command a line (touch NAME,
// press NAME, type TEXT, wait SECONDS), runs frames after each and prints what is on screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Ravenhill.DataResources;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// One frame is 1/30 s, so the default half-second runs ceil(0.5 × 30) = 15 frames.
    /// </summary>
    const float FrameTime = 1f / 30;

    public static void Build()
    {
        // Clearing first removes every live object, pending coroutine and asset, so Build also
        // works as a full reset.
        Engine.Clear();
        // Only avatar 0 is registered, at the path AvaManager.GetTexture builds for index 0; any
        // other index loads as null.
        Resources.Put(AvaManager.AvatarPath + 0, new Texture { name = "ava_0" });
        // Put takes the prefab tree out of the live scene, so its buttons are neither updated nor
        // printed until the game instantiates a copy.
        Resources.Put(CrSettings.getProfilePanelPath(), ProfilePanelPrefab());

        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        // The camera at z -100 looks along +z. The avatar's front face is 99.5 away (0 - 0.5 +
        // 100) and the background's is 149.5 (50 - 0.5 + 100), so where both cover a point the
        // avatar is hit. The background's 1024 × 768 box covers the whole screen.
        camera.transform.position = new Vector3(0, 0, -100);
        GameObject background = new GameObject("Background");
        background.transform.position = new Vector3(0, 0, 50);
        background.AddComponent<BoxCollider>().size = new Vector3(1024, 768, 1);

        // In the engine here, GameController's Awake runs inside AddComponent. So the save system
        // is set up and the player name loaded before the avatar's components are added.
        new GameObject("GameController").AddComponent<GameController>();

        GameObject avatar = new GameObject("Avatar");
        // This is screen point (62, 704): -450 + 512 and 320 + 384. A "touch Avatar" ray therefore
        // starts back at (-450, 320).
        avatar.transform.position = new Vector3(-450, 320, 0);
        avatar.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
        avatar.AddComponent<SpriteBase>();
        avatar.AddComponent<InputHandler>();
        avatar.AddComponent<GameStateChangedHandler>();
        avatar.AddComponent<HUDProfile>();

        GameObject sound = new GameObject("Sound");
        sound.AddComponent<AudioSource>();
        SoundManager sounds = sound.AddComponent<SoundManager>();
        sounds.panelAppear = new AudioClip { name = "panel_appear" };
        sounds.panelDisappear = new AudioClip { name = "panel_disappear" };
        // Lets Updates and any coroutines started while building run before the first screen is
        // printed.
        RunFrames(0.5f);
    }

    static GameObject ProfilePanelPrefab()
    {
        GameObject root = new GameObject("Profile");
        root.AddComponent<UIPanel>();
        ProfilePanel panel = root.AddComponent<ProfilePanel>();
        panel.renameButton = Button(root, "RenameButton");
        panel.loadButton = Button(root, "LoadButton");
        panel.deleteButton = Button(root, "DeleteButton");
        panel.closeButton = Button(root, "CloseButton");
        panel.closeButton.Text = "X";
        // Each SlotN button object also carries a SimpleProfileView that points back at that
        // button, and a SpriteText.
        ProfileView[] views = new ProfileView[4];
        for (int i = 0; i < views.Length; i++)
        {
            UIButton button = Button(root, "Slot" + i);
            SimpleProfileView view = button.gameObject.AddComponent<SimpleProfileView>();
            view.profileButton = button;
            view.textProfile = button.gameObject.AddComponent<SpriteText>();
            views[i] = view;
        }
        // profileViews is a non-public instance field, so it is set by reflection. GetField gives
        // null when no such field exists, and SetValue then throws.
        typeof(ProfilePanel).GetField("profileViews", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(panel, views);
        return root;
    }

    static UIButton Button(GameObject parent, string name)
    {
        GameObject obj = new GameObject(name);
        // Parenting to the root makes the buttons leave the scene with it in Resources.Put and be
        // copied with it by Instantiate.
        obj.transform.parent = parent.transform;
        return obj.AddComponent<UIButton>();
    }

    /// <summary>Carries out one command, runs the frames after it and returns the screen.</summary>
    public static string Run(string line)
    {
        // Splitting into at most two parts keeps the spaces in the argument: "type New Name" gives
        // arg "New Name". An empty line gives words[0] "" and so the help text.
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1] : "";
        float seconds = 0.5f;
        switch (words[0])
        {
            case "touch":
                // Matches the first active object with exactly that name and taps its position's
                // screen point. The game only sees the tap in the frames run below.
                GameObject target = Engine.Objects.FirstOrDefault(g => g.name == arg);
                if (target == null) return "no object " + arg + "\n";
                Input.Touch(Camera.main.WorldToScreenPoint(target.transform.position));
                break;
            case "press":
                UIButton button = Find<UIButton>(arg);
                if (button == null) return "no button " + arg + "\n";
                // Calls the button's delegate directly, with no touch or raycast.
                button.Press();
                break;
            case "type":
                // Takes the first active text field, whatever its name; with two fields open, the
                // one created earlier wins.
                UITextField field = Find<UITextField>(null);
                if (field == null) return "no text field\n";
                field.Text = arg;
                break;
            case "wait":
                // Invariant culture makes "1.5" parse the same on every machine. A bad number
                // throws, and Main does not catch it.
                seconds = float.Parse(arg, CultureInfo.InvariantCulture);
                break;
            default:
                return "commands: touch NAME, press NAME, type TEXT, wait SECONDS\n";
        }
        // Only commands that found their target get here. "wait 0" runs no frames and just
        // reprints the screen.
        RunFrames(seconds);
        return Screen();
    }

    static void RunFrames(float seconds)
    {
        // Rounding up makes any positive time run at least one frame: 0.01 s runs 1 frame and 1 s
        // runs 30. A zero or negative time runs none.
        for (int i = (int)Math.Ceiling(seconds / FrameTime); i > 0; i--) Engine.Step(FrameTime);
    }

    static T Find<T>(string name) where T : Component
    {
        // Searches active objects in creation order, taking each one's first T; a null name
        // matches any.
        return Engine.Objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null && (name == null || c.name == name));
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        // Sounds are listed and then cleared, so each play is printed exactly once.
        foreach (AudioClip clip in AudioSource.Played) screen.AppendLine("sound " + clip.name);
        AudioSource.Played.Clear();
        foreach (GameObject g in Engine.Objects)
        {
            SpriteBase sprite = g.GetComponent<SpriteBase>();
            if (sprite != null && sprite.Texture != null) screen.AppendLine("sprite " + g.name + " " + sprite.Texture.name);
            UIButton button = g.GetComponent<UIButton>();
            // Only yellow is told apart; any other colour prints as white.
            if (button != null) screen.AppendLine("button " + g.name + " \"" + button.Text + "\" " + (button.Color.Equals(Color.yellow) ? "yellow" : "white"));
            SpriteText text = g.GetComponent<SpriteText>();
            if (text != null) screen.AppendLine("text " + g.name + " \"" + text.Text + "\"");
            UITextField field = g.GetComponent<UITextField>();
            if (field != null) screen.AppendLine("field " + g.name + " \"" + field.Text + "\"");
        }
        // GetSingleton(false) gives null when no GameController is live, and this line then
        // throws.
        screen.AppendLine("player \"" + Game.GetPlayerStats().Name + "\"");
        return screen.ToString();
    }

    static void Main()
    {
        // UTF-8 without a byte-order mark both ways, so non-ASCII names pass through and no BOM is
        // written first.
        Console.OutputEncoding = new UTF8Encoding(false);
        Console.InputEncoding = new UTF8Encoding(false);
        Build();
        Console.Write(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Echoing each command makes the output a readable transcript of input and screens.
            Console.WriteLine("> " + line);
            Console.Write(Run(line));
        }
    }
}
