// The engine's part of the three scenes: each is built in code with just the objects, components,
// names, tags and Inspector values that the scripts look up or read. Art is left blank.
using System;
using UnityEngine;
using UnityEngine.UI;

// Stands in for the engine's UI button: a click calls what the scene wires it to.
public class Button : MonoBehaviour
{
    /// <summary>
    /// Host's click command runs this as the frame's input; left null, the click gives a frame with
    /// no input.
    /// </summary>
    public Action onClick;
}

public static class Scenes
{
    /// <summary>
    /// Game builds one menu item per name, and Host's show command prints each name as a
    /// PlayerPrefs int.
    /// </summary>
    public static readonly string[] colours = { "red", "blue", "green", "lime", "yellow", "orange", "cyan", "magenta", "black", "white" };

    public static void Register()
    {
        // The keys are the scene indices: Host.Start(0) loads Intro, and Game and Tutorial are 1
        // and 2.
        Engine.scenes[0] = Intro;
        Engine.scenes[1] = Game;
        Engine.scenes[2] = Tutorial;
    }

    static GameObject Make(string name, GameObject parent, float x, float y, params Type[] components)
    {
        GameObject o = new GameObject(name);
        // A null parent leaves the object at the root; the position is set after parenting, so it
        // is local to the parent.
        o.transform.SetParent(parent?.transform);
        o.transform.localPosition = new Vector3(x, y, 0);
        foreach (Type type in components)
        {
            // While Engine builds a scene, Wake skips Awake for these new scripts; Build wakes
            // every component once the builder returns, so Inspector values set later in the
            // builder are already in place by Awake.
            o.AddComponent(type);
        }
        return o;
    }

    // Eight children on the corners of a cube around the parent.
    static void Corners(GameObject parent, float size)
    {
        for (int i = 0; i < 8; i++)
        {
            // The bits of i pick the corner: bit 0 sets x, bit 1 y and bit 2 z, each to -0.5 or
            // 0.5 before scaling; i = 5 gives (0.5, -0.5, 0.5), which times 0.2 is (0.1, -0.1,
            // 0.1).
            Make(parent.name + " corner", parent, 0, 0).transform.localPosition = new Vector3(i % 2 - 0.5f, i / 2 % 2 - 0.5f, i / 4 - 0.5f) * size;
        }
    }

    static void Intro()
    {
        Make("Panel", null, 0, 0, typeof(Image));
        Make("Intro", null, 0, 0, typeof(introHandler));
        waveGenerator wave = Make("Wave", null, 0, 0, typeof(MeshRenderer), typeof(LineRenderer), typeof(waveGenerator)).GetComponent<waveGenerator>();
        wave.amountOfCubes = 20;
        wave.sizeOfCubes = 0.3f;
        wave.streching = 0.5f;
        wave.offsetX = -5f;
        wave.offsetZ = 5f;
    }

    static void Tutorial()
    {
        Make("Panel", null, 0, 0, typeof(Image));
        Make("Tutorial", null, 0, 0);
        tutorialHandler tutorial = Make("Tutorial Controller", null, 0, 0, typeof(tutorialHandler)).GetComponent<tutorialHandler>();
        Make("OK", null, 0, -4, typeof(Button)).GetComponent<Button>().onClick = tutorial.okClicked;
    }

    static void Game()
    {
        GameObject controller = Make("Game Controller Object", null, 0, 0, typeof(globalVariables), typeof(colorData), typeof(adHandler));
        // globalVariables.material is given a new Material, which starts white.
        controller.GetComponent<globalVariables>().material = new Material();
        Make("Main Camera", null, 0, 0, typeof(Camera));

        GameObject player = Make("Player", null, 0, 0, typeof(playerHandler), typeof(LineRenderer), typeof(Rigidbody), typeof(SphereCollider), typeof(AudioSource));
        Make("Switch sound", player, 0, 0, typeof(AudioSource));

        GameObject block = Make("Block", null, 0, -7.5f, typeof(blockHandler), typeof(colorHandler), typeof(MeshRenderer), typeof(AudioSource), typeof(Collider));
        block.transform.localScale = new Vector3(1, 2, 1);
        Corners(Make("Mini cube", block, 0, 0, typeof(miniCubeHandler), typeof(LineRenderer)), 0.2f);

        // The templates that the scripts clone wait above the screen.
        GameObject pickup = Make("QRCode", null, 0, 20, typeof(qrCodeHandler), typeof(MeshRenderer), typeof(AudioSource), typeof(Collider));
        pickup.GetComponent<qrCodeHandler>().rotateSpeed = 90f;
        Make("QRCode sprite", pickup, 0, 0, typeof(SpriteRenderer));
        // The Enemy template sits inside an Enemies parent placed above the screen, and it carries
        // the Enemy tag and eight corner children.
        GameObject enemy = Make("Enemy", Make("Enemies", null, 0, 20), 0, 0, typeof(enemyHandler), typeof(LineRenderer), typeof(Collider));
        enemy.tag = "Enemy";
        Corners(enemy, 0.5f);
        GameObject wall = Make("switchWall", null, 0, 20, typeof(switchWallHandler), typeof(LineRenderer), typeof(Collider));
        wall.tag = "switch";
        wall.GetComponent<switchWallHandler>().rotateSpeed = 45f;
        // The eight points match the eight corners that Corners adds just below.
        wall.GetComponent<LineRenderer>().positionCount = 8;
        Corners(wall, 1f);

        Make("create", null, 3, 0, typeof(Collider));
        Make("delete", null, -15, 0, typeof(Collider));
        Make("detect", null, -3, 0, typeof(Collider));
        Make("gameOverCollider", null, 0, -12, typeof(Collider));
        Make("Edge1", null, -10, 0, typeof(Collider));
        Make("Edge2", null, 0, 12, typeof(Collider));

        // The HUD: child 1 the running score, the last child the fading overlay.
        GameObject hud = Make("HUD", null, 0, 0, typeof(guiHandler), typeof(AudioSource));
        guiHandler gui = hud.GetComponent<guiHandler>();
        gui.score = Make("score", hud, 0, 2, typeof(TextMesh)).GetComponent<TextMesh>();
        Make("Score", hud, 0, 4, typeof(Text));
        gui.best = Make("best", hud, -2, 0, typeof(TextMesh)).GetComponent<TextMesh>();
        gui.qrCode = Make("qrCode", hud, 2, 0, typeof(TextMesh)).GetComponent<TextMesh>();
        Make("Overlay", hud, 0, 0, typeof(Image));
        for (int i = 1; i <= 3; i++)
        {
            // i - 2 spreads connection1 to connection3 across x = -1, 0 and 1 at y = 4.
            Make("connection" + i, null, i - 2, 4);
        }

        // The game-over menu: its items, then the backdrop as its last child.
        GameObject menu = Make("Menu", null, 0, 0, typeof(menuHandler), typeof(LineRenderer));
        menuHandler menuHandler = menu.GetComponent<menuHandler>();
        GameObject switcher = Make("ColorSwitch", null, 0, -4);
        // These buttons sit under ColorSwitch, not under the Menu, and call this menuHandler's
        // goRight and goLeft.
        Make("right", switcher, 2, 0, typeof(Button)).GetComponent<Button>().onClick = menuHandler.goRight;
        Make("left", switcher, -2, 0, typeof(Button)).GetComponent<Button>().onClick = menuHandler.goLeft;
        Make("play", menu, 0, 0, typeof(menuButtonClick));
        Make("Sound_Off", Make("Sound", menu, 0, 0, typeof(menuButtonClick)), 0, 0, typeof(menuButtonClick));
        // The List item gets the ColorSwitch object as its field.
        Make("List", menu, 0, 0, typeof(menuButtonClick)).GetComponent<menuButtonClick>().ColorSwitch = switcher;
        foreach (string colour in colours)
        {
            // Each colour item, such as red with its child red swatch, is a direct child of the
            // Menu.
            Make(colour + " swatch", Make(colour, menu, 0, 0, typeof(colorData), typeof(MeshRenderer), typeof(menuButtonClick)), 0, 0);
        }
        Make("Backdrop", menu, 0, 0, typeof(SpriteRenderer));
        // The Menu's direct children are play, Sound, List, the ten colour items and the Backdrop,
        // 14 in all, so the line gets 13 points; Sound_Off is Sound's child and is not counted.
        menu.GetComponent<LineRenderer>().positionCount = menu.transform.childCount - 1;
        menuHandler.stats = Make("stats", null, 0, 6, typeof(LineRenderer));
        menuHandler.stats.GetComponent<LineRenderer>().positionCount = 4;
        Make("stat best", menuHandler.stats, -1, 0);
        Make("stat points", menuHandler.stats, 3, 0);
        Make("kaufen_Ok", null, 0, 0, typeof(AudioSource));
        Make("kaufen_Fail", null, 0, 0, typeof(AudioSource));
        // The curtain image starts black with alpha 0, fully transparent.
        Make("Vorhang", null, 0, 0, typeof(Image)).GetComponent<Image>().color = new Color(0, 0, 0, 0);
    }
}
