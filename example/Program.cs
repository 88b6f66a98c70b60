// The start: plays the engine's part. It builds the game's two scenes in code from the scripts in
// src/ and the stand-ins in stubs/, runs frames, gives a player's taps and touches, and prints what
// each step produced. The tests build their scenes with the same methods.
using System;
using System.Collections.Generic;
using System.Linq;
using EnhancedScrollerDemos.SuperSimpleDemo;
using EnhancedUI.EnhancedScroller;
using unitycoder_MobilePaint;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main runs the menu, the paint scene and the camera in that order, and each part leans on what
/// the one before left behind: the active scene, GlobalValues and the kept AllImages object.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Sixty pictures and three promotions. The scroller fills its rows only in a later frame's
        // Update, so the rows are awaited rather than read at once.
        var scroller = Menu(60, 3);
        Until(() => scroller.transform.childCount > 0);
        // Each row is a cell with two slots. A slot's first child is the picture, whose name and
        // tag the tests read as the picture number and "NormalCell" or "Ad". The picture's first
        // child is the lock, active while the picture is locked.
        var rows = ActiveChildren(scroller.transform).ToList();
        for (int i = 0; i < rows.Count; i++)
            Console.WriteLine($"row {i}: " + string.Join(" | ", ActiveChildren(rows[i]).Select(slot => slot.GetChild(0))
                .Select(p => $"{p.name} {p.gameObject.tag}{(p.GetChild(0).gameObject.activeSelf ? " locked" : "")}")));

        // The promotion test expects exactly this click, a tile under row "0" with sprite "1", to
        // print OpenURL with links[1].
        Click(Tile("0", "1"));
        // The test expects this picture-tile click to store its sprite in
        // GlobalValues.currentImage and "7" in LoadedSpriteName, and to start the fade towards the
        // paint scene.
        Click(Tile("1", "7"));
        var fade = GameObject.FindGameObjectWithTag("FadingController").GetComponent<Image>();
        // FadeIn yields once per frame, so the printed alpha climbs from 0 in quarter steps to 1.
        // The zero-second Invoke at its end only becomes due on the next frame, where the scene
        // changes.
        Until(() => { Console.WriteLine($"fade alpha {fade.color.a}"); return SceneManager.GetActiveScene().name == "PaintScene"; });
        // LoadScene has just destroyed every root object not marked kept, so finding the IMAGES
        // object shows it was kept; the test expects Links to be gone.
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, AllImages kept: {GameObject.FindGameObjectWithTag("IMAGES") != null}, LoadedSpriteName {GlobalValues.LoadedSpriteName}");

        var footer = Paint(4);
        // ChildIndexController makes the footer buttons over frames, so the fourth is awaited
        // before the third is clicked.
        Until(() => footer.childCount > 3 && footer.GetChild(3).gameObject.activeSelf);
        // The test expects this click to enlarge the button from 0.8 to 1, make its colour
        // current, turn MobilePaint's enableMouse off and leave only group 2's points active.
        Click(footer.GetChild(2).gameObject);
        var drawing = GameObject.FindGameObjectWithTag("Drawing");
        var groups = drawing.transform.GetChild(0);
        Console.WriteLine($"scales {string.Join(" ", ActiveChildren(footer).Select(b => b.localScale.x))}, colour {GlobalValues.CurrentlySelectedButtonColor}, "
            + $"enableMouse {drawing.GetComponent<MobilePaint>().enableMouse}, points shown: group {ActiveChildren(groups).Single().name}");
        // The points are listed first because ActiveChildren reads children by index, while
        // Destroy removes each one from the list at once.
        foreach (var point in ActiveChildren(groups.GetChild(2)).ToList()) GameObject.Destroy(point.gameObject);
        // One frame lets the footer notice the empty group; the test expects that button's number
        // hidden and its tick shown.
        Engine.Frame();
        Console.WriteLine($"colour 2 painted: number shown {footer.GetChild(2).GetChild(0).GetComponent<Text>().enabled}, tick shown {footer.GetChild(2).GetChild(1).gameObject.activeSelf}");

        var zoom = GameObject.FindObjectOfType<CameraZoom>();
        var camera = zoom.GetComponent<Camera>();
        // Two fingers move apart by 10 pixels each, so their gap grows from 180 to 200. The test
        // expects this gesture to take the size from 900 to 700.
        Input.touches = new[] { Finger(100, -10), Finger(300, 10) };
        Engine.Frame();
        Console.WriteLine($"pinch: size {camera.orthographicSize}, position {zoom.transform.position}");
        // Switches to moving mode, so the next frame pans with the same touches instead of
        // zooming.
        zoom.ChangeMode(new GameObject("ModeButton", typeof(Image)).GetComponent<Image>());
        Engine.Frame();
        Console.WriteLine($"pan: size {camera.orthographicSize}, position {zoom.transform.position}");
        Input.touches = new Touch[0];
        // The test expects the position from before the camera's first frame and size 900 back,
        // and the reset button made non-interactable.
        zoom.MoveToDefault();
        Console.WriteLine($"default: size {camera.orthographicSize}, position {zoom.transform.position}");
        // IsBanner_Loaded is static, so the value set by the menu's Ads object outlives that
        // object; the test expects 310 in PaintScene.
        Console.WriteLine($"banner height {GameObject.FindObjectOfType<BannerAdjustment>().rect.sizeDelta.y}");
    }

    public static void Until(Func<bool> done)
    {
        // done is checked before each frame, so no frame runs if it already holds. After 100
        // frames it gives up without error, so callers that need the condition check it again.
        for (int i = 0; i < 100 && !done(); i++) Engine.Frame();
    }

    // The active children, in order.
    public static IEnumerable<Transform> ActiveChildren(Transform parent) =>
        Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Where(c => c.gameObject.activeSelf);

    /// <summary>
    /// A null parent leaves the object at the root, where LoadScene destroys it unless it is kept.
    /// </summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var made = new GameObject(name, components);
        made.transform.SetParent(parent, false);
        return made;
    }

    public static void Click(GameObject button)
    {
        // Selected first so a listener reading EventSystem.current.currentSelectedGameObject sees
        // this button. onClick is invoked directly, so interactable is not checked and a
        // listener's exception reaches the caller.
        EventSystem.current.SetSelectedGameObject(button);
        button.GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// The finger was at x - dx before this frame; y stays at 100.
    /// </summary>
    public static Touch Finger(float x, float dx) =>
        new Touch { phase = TouchPhase.Moved, position = new Vector2(x, 100), deltaPosition = new Vector2(dx, 0) };

    /// <summary>
    /// Each texture is named by its index, which the tests compare with picture names.
    /// </summary>
    static Texture2D[] Textures(int count) => Enumerable.Range(0, count).Select(i => new Texture2D(1, 1) { name = i.ToString() }).ToArray();

    public static EnhancedScroller Menu(int pictures, int promotions)
    {
        new GameObject("AllImages", typeof(AllImages)) { tag = "IMAGES" }.GetComponent<AllImages>().tex = Textures(pictures);
        var ads = new GameObject("CustomAds", typeof(CustomAds)).GetComponent<CustomAds>();
        ads.AdsSequence.AddRange(Textures(promotions));
        // With 100 pictures, the test expects 63 rows, with a promotion row every fifth row from 0
        // to 60.
        ads.adOffset = 10;
        new GameObject("Links", typeof(Links)) { tag = "Links" }.GetComponent<Links>().links =
            Enumerable.Range(0, 19).Select(i => "https://example.com/promotion/" + i).ToArray();
        // Starting at alpha 0 makes FadeIn's steps exactly 0.25, 0.5, 0.75 and 1.
        new GameObject("Fade", typeof(Image), typeof(FadingController)) { tag = "FadingController" }.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        var cell = new GameObject("CellView", typeof(CellView));
        // The template is inactive, so it gets no frame calls and shows no row itself; the
        // scroller activates the copies it places.
        cell.SetActive(false);
        var view = cell.GetComponent<CellView>();
        view.Image1 = Slot(cell.transform);
        view.Image2 = Slot(cell.transform);
        var demo = new GameObject("Scroller", typeof(EnhancedScroller), typeof(SimpleDemo)).GetComponent<SimpleDemo>();
        demo.scroller = demo.GetComponent<EnhancedScroller>();
        demo.cellViewPrefab = view;
        new GameObject("Ads", typeof(Ads_Script));
        Banner();
        return demo.scroller;
    }

    /// <summary>
    /// The nesting is Slot, then Picture with a RawImage, then Lock. The tests reach the picture
    /// and the lock through GetChild(0), so this nesting must stay.
    /// </summary>
    static GameObject Slot(Transform cell)
    {
        var slot = Make("Slot", cell, typeof(Button));
        Make("Lock", Make("Picture", slot.transform, typeof(RawImage)).transform);
        return slot;
    }

    // A menu tile under an object named by its row, wired to a ButtonListener that only takes clicks.
    public static GameObject Tile(string row, string sprite)
    {
        // The row is a new root named by row. The promotion test expects a row name that is not a
        // number to throw FormatException.
        var tile = Make("Tile", new GameObject(row).transform, typeof(Button), typeof(Image), typeof(ButtonListener));
        var image = tile.GetComponent<Image>();
        image.sprite = new Sprite { name = sprite };
        var listener = tile.GetComponent<ButtonListener>();
        // Disabled, so Engine.Frame sends it no Start or Update; its Awake already ran when it was
        // added.
        listener.enabled = false;
        tile.GetComponent<Button>().onClick.AddListener(() => listener.clickButton(image));
        return tile;
    }

    public static BannerAdjustment Banner()
    {
        var banner = new GameObject("Banner");
        // This works because every GameObject here gets a RectTransform. 200 is the height the
        // tests expect while no banner ad is loaded.
        banner.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 200);
        return banner.AddComponent<BannerAdjustment>();
    }

    // The paint scene; returns the footer, whose colour buttons ChildIndexController makes.
    public static Transform Paint(int colours)
    {
        var drawing = new GameObject("Drawing", typeof(MobilePaint), typeof(PointInitializer)) { tag = "Drawing" };
        // PointInitializer takes the drawing's first child as the groups, so Groups must be the
        // first child made.
        var groups = Make("Groups", drawing.transform);
        for (int i = 0; i < colours; i++)
        {
            var group = Make(i.ToString(), groups.transform, typeof(myColor));
            // The red value is i / colours, so four groups get 0, 0.25, 0.5 and 0.75.
            group.GetComponent<myColor>().ThisColor = new Color(i / (float)colours, 0.5f, 1);
            for (int p = 0; p < 3; p++) Make("Point", group.transform);
        }
        var button = new GameObject("ColourButton", typeof(Button), typeof(Image), typeof(ButtonListener));
        button.SetActive(false);
        button.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        // The listener targets the template's ButtonListener, but Instantiate repoints listeners
        // whose target lies inside the copied tree, so each footer button calls its own.
        button.GetComponent<Button>().onClick.AddListener(button.GetComponent<ButtonListener>().OnColorClick);
        // Number is child 0 and Tick child 1, the indexes the painted-colour check reads.
        Make("Number", button.transform, typeof(Text));
        Make("Tick", button.transform).SetActive(false);
        var footer = new GameObject("Footer", typeof(ChildIndexController), typeof(GridLayoutGroup), typeof(ContentFitter));
        var grid = footer.GetComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(200, 200);
        // The test expects the footer to be 880 wide for four buttons, 4 × (200 + 20).
        grid.spacing = new Vector2(20, 20);
        var controller = footer.GetComponent<ChildIndexController>();
        controller.ParentReference = groups;
        controller.Reference = button;
        var camera = new GameObject("Camera", typeof(Camera), typeof(CameraZoom));
        camera.transform.position = new Vector3(0, 0, -10);
        camera.GetComponent<Camera>().orthographicSize = 900;
        var zoom = camera.GetComponent<CameraZoom>();
        zoom.MoveLimit = 500;
        // These are the sprites ChangeMode puts on the mode button: move when it switches to
        // moving, zoom when it switches back.
        zoom.move = new Sprite { name = "move" };
        zoom.zoom = new Sprite { name = "zoom" };
        zoom.ResetButton = new GameObject("ResetButton", typeof(Button));
        Banner();
        return footer.transform;
    }
}
