// Each feature, through the game's own scripts, in the scenes that the example builds, on the stand-in engine.
using System;
using System.IO;
using System.Linq;
using EnhancedScrollerDemos.SuperSimpleDemo;
using EnhancedUI.EnhancedScroller;
using unitycoder_MobilePaint;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    public GameTests()
    {
        // xUnit makes a new instance for each test, so this runs before each one. PlayerPrefs,
        // GlobalValues and Console output are not reset, so a key such as Unlocked49 stays set for
        // later tests in the same run.
        Engine.Reset();
        SceneManager.LoadScene("Menu");
        Ads_Script.IsBanner_Loaded = false;
        Input.touches = new Touch[0];
    }

    /// <summary>
    /// row counts only active rows, which skips cells the scroller set aside.
    /// </summary>
    static Transform Picture(EnhancedScroller scroller, int row, int slot) => Program.ActiveChildren(scroller.transform).ElementAt(row).GetChild(slot).GetChild(0);

    static bool Locked(EnhancedScroller scroller, int row, int slot) => Picture(scroller, row, slot).GetChild(0).gameObject.activeSelf;

    [Fact]
    public void GalleryPairsPicturesAndPlacesPromotionRows()
    {
        var scroller = Program.Menu(100, 3);
        // Set before the first frame, because the rows are filled then.
        PlayerPrefs.SetInt("Unlocked49", 1);
        Engine.Frame();
        // That is 50 picture rows of two plus 13 promotion rows, one every fifth row from 0 to 60.
        Assert.Equal(63, scroller.transform.childCount);
        Assert.All(new[] { 0, 5, 10, 60 }, row => Assert.Equal("Ad", Picture(scroller, row, 1).gameObject.tag));
        Assert.Equal("1", Picture(scroller, 5, 0).GetComponent<RawImage>().texture.name);
        var picture = Picture(scroller, 6, 1);
        // Rows 1 to 4 hold pictures 0 to 7, so row 6, after promotion row 5, holds 8 and 9.
        Assert.Equal(("NormalCell", "9", "9"), (picture.gameObject.tag, picture.name, picture.GetComponent<RawImage>().texture.name));
        // Six promotion rows come before row 29, leaving 24 picture rows, so its second picture is
        // 47, which is unlocked. Row 31 follows promotion row 30 with 48 locked and 49 unlocked by
        // its key.
        Assert.Equal(("47", false), (Picture(scroller, 29, 1).name, Locked(scroller, 29, 1)));
        Assert.Equal(("48", true), (Picture(scroller, 31, 0).name, Locked(scroller, 31, 0)));
        Assert.False(Locked(scroller, 31, 1));
    }

    [Fact]
    public void ReloadReusesCellsAndSetsThemAfresh()
    {
        var scroller = Program.Menu(100, 3);
        Engine.Frame();
        // Set after the first fill, so only the reload below can show picture 50 unlocked, in row
        // 32.
        PlayerPrefs.SetInt("Unlocked50", 1);
        scroller.GetComponent<SimpleDemo>().LoadLargeDataButton_OnClick();
        Assert.False(Locked(scroller, 32, 0));
        // With no promotions there are no promotion rows. The 13 cells set aside stay under the
        // scroller inactive, hence 63 children but 50 active, and the reused first cell must lose
        // its promotion tag.
        GameObject.FindObjectOfType<CustomAds>().AdsSequence.Clear();
        scroller.GetComponent<SimpleDemo>().LoadSmallDataButton_OnClick();
        Assert.Equal((63, 50), (scroller.transform.childCount, Program.ActiveChildren(scroller.transform).Count()));
        Assert.Equal(("NormalCell", "0"), (Picture(scroller, 0, 0).gameObject.tag, Picture(scroller, 0, 0).name));
    }

    [Fact]
    public void PictureTileFadesIntoPaintSceneKeepingImages()
    {
        Program.Menu(60, 3);
        var tile = Program.Tile("1", "7");
        Program.Click(tile);
        Assert.Same(tile.GetComponent<Image>().sprite, GlobalValues.currentImage);
        Assert.Equal("7", GlobalValues.LoadedSpriteName);
        // One frame is not enough, since the fade runs several frames before the scene changes.
        Engine.Frame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Program.Until(() => SceneManager.GetActiveScene().name == "PaintScene");
        Assert.Equal("PaintScene", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.FindGameObjectWithTag("IMAGES"));
        // Links is a root object not marked kept, so LoadScene destroyed it.
        Assert.Null(GameObject.FindGameObjectWithTag("Links"));
    }

    [Fact]
    public void PromotionTileOpensTheLinkOfItsSpriteName()
    {
        Program.Menu(60, 3);
        var output = new StringWriter();
        // Output is captured so the test can expect exactly one OpenURL line, from the first
        // click.
        Console.SetOut(output);
        Program.Click(Program.Tile("0", "1"));
        Program.Click(Program.Tile("5", "19"));
        // The click invokes the listener directly, so the failure to parse a non-number row name
        // reaches the test.
        Assert.Throws<FormatException>(() => Program.Click(Program.Tile("Row", "1")));
        Assert.Equal("OpenURL " + GameObject.FindObjectOfType<Links>().links[1] + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void FooterHasOneNumberedButtonPerColourGroup()
    {
        var footer = Program.Paint(4);
        // One frame is enough for all four buttons to exist, even though they are activated one by
        // one.
        Engine.Frame();
        var groups = GameObject.FindGameObjectWithTag("Drawing").transform.GetChild(0);
        Assert.Equal(4, footer.childCount);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(i.ToString(), footer.GetChild(i).GetChild(0).GetComponent<Text>().text);
            Assert.Equal(groups.GetChild(i).GetComponent<myColor>().ThisColor, footer.GetChild(i).GetComponent<Image>().color);
        }
        // The button is set to full size and the colour cleared first; the click is still expected
        // to select the group's colour.
        footer.GetChild(1).localScale = new Vector3(1, 1, 1);
        GlobalValues.CurrentlySelectedButtonColor = default;
        Program.Click(footer.GetChild(1).gameObject);
        Assert.Equal(groups.GetChild(1).GetComponent<myColor>().ThisColor, GlobalValues.CurrentlySelectedButtonColor);
    }

    [Fact]
    public void ChoosingAColourEnlargesItAndShowsOnlyItsPoints()
    {
        var footer = Program.Paint(4);
        Engine.Frame();
        var drawing = GameObject.FindGameObjectWithTag("Drawing");
        Program.Click(footer.GetChild(2).gameObject);
        Assert.Equal(new[] { 0.8f, 0.8f, 1, 0.8f }, Enumerable.Range(0, 4).Select(i => footer.GetChild(i).localScale.x));
        Assert.Equal(footer.GetChild(2).GetComponent<Image>().color, GlobalValues.CurrentlySelectedButtonColor);
        Assert.False(drawing.GetComponent<MobilePaint>().enableMouse);
        Assert.Equal("2", Program.ActiveChildren(drawing.transform.GetChild(0)).Single().name);
        // With painting turned back on, a second click on the chosen button is expected to leave
        // it on.
        drawing.GetComponent<MobilePaint>().enableMouse = true;
        Program.Click(footer.GetChild(2).gameObject);
        Assert.True(drawing.GetComponent<MobilePaint>().enableMouse);
    }

    [Fact]
    public void PaintedColourHidesItsNumberAndShowsItsTick()
    {
        var footer = Program.Paint(2);
        var group = GameObject.FindGameObjectWithTag("Drawing").transform.GetChild(0).GetChild(1);
        // Buttons turn on one per frame, so the second is awaited.
        Program.Until(() => footer.childCount > 1 && footer.GetChild(1).gameObject.activeSelf);
        foreach (var point in Program.ActiveChildren(group).ToList()) GameObject.Destroy(point.gameObject);
        Engine.Frame();
        Assert.Equal((false, true), (footer.GetChild(1).GetChild(0).GetComponent<Text>().enabled, footer.GetChild(1).GetChild(1).gameObject.activeSelf));
        Assert.Equal((true, false), (footer.GetChild(0).GetChild(0).GetComponent<Text>().enabled, footer.GetChild(0).GetChild(1).gameObject.activeSelf));
    }

    [Fact]
    public void CameraZoomsWithinBoundsPansWithinLimitAndResets()
    {
        Program.Paint(1);
        var zoom = GameObject.FindObjectOfType<CameraZoom>();
        var camera = zoom.GetComponent<Camera>();
        // Set before the first frame; MoveToDefault is expected to return here at the end.
        zoom.transform.position = new Vector3(0, 400, -10);
        Engine.Frame();
        // Both fingers start at x 200 and end 200 apart, and the size is expected to stop at 90.
        // The reverse gesture stops at 900, and a 20-pixel spread from 900 gives 700.
        Input.touches = new[] { Program.Finger(100, -100), Program.Finger(300, 100) };
        Engine.Frame();
        Assert.Equal(90, camera.orthographicSize);
        Input.touches = new[] { Program.Finger(100, 100), Program.Finger(300, -100) };
        Engine.Frame();
        Assert.Equal(900, camera.orthographicSize);
        Input.touches = new[] { Program.Finger(100, -10), Program.Finger(300, 10) };
        Engine.Frame();
        Assert.Equal(700, camera.orthographicSize);
        var mode = new GameObject("Mode", typeof(Image)).GetComponent<Image>();
        zoom.ChangeMode(mode);
        Assert.Equal("move", mode.sprite.name);
        // In move mode the same touches pan instead of zooming.
        Engine.Frame();
        Assert.Equal(new Vector3(35, 400, -10), zoom.transform.position);
        Input.touches = new[] { Program.Finger(100, -80), Program.Finger(300, 10) };
        Engine.Frame();
        Assert.Equal(new Vector3(315, 400, -10), zoom.transform.position);
        // Repeating the same touches is expected to leave the position as it is.
        Engine.Frame();
        Assert.Equal(new Vector3(315, 400, -10), zoom.transform.position);
        // The first finger, at 0, 0, now moves only in y by -40; the camera is expected to rise by
        // 140 in y.
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, -40) }, Program.Finger(300, 10) };
        Engine.Frame();
        Assert.Equal(new Vector3(315, 540, -10), zoom.transform.position);
        zoom.ChangeMode(mode);
        Assert.Equal("zoom", mode.sprite.name);
        Assert.True(zoom.ResetButton.GetComponent<Button>().interactable);
        zoom.MoveToDefault();
        Assert.Equal((new Vector3(0, 400, -10), 900f, false), (zoom.transform.position, camera.orthographicSize, zoom.ResetButton.GetComponent<Button>().interactable));
    }

    [Fact]
    public void BannerMakesRoomOnlyWhileLoaded()
    {
        var banner = Program.Banner();
        Engine.Frame();
        Assert.Equal(200, banner.rect.sizeDelta.y);
        new GameObject("Ads", typeof(Ads_Script));
        Engine.Frame();
        // Ads_Script's Start sets the flag on this frame, and the menu height becomes 275.
        Assert.Equal(275, banner.rect.sizeDelta.y);
        Ads_Script.IsBanner_Loaded = false;
        Engine.Frame();
        Assert.Equal(200, banner.rect.sizeDelta.y);
        // LoadScene destroyed the first banner, so a new one is made; in PaintScene the loaded
        // height is 310.
        SceneManager.LoadScene("PaintScene");
        banner = Program.Banner();
        Ads_Script.IsBanner_Loaded = true;
        Engine.Frame();
        Assert.Equal(310, banner.rect.sizeDelta.y);
    }

    [Fact]
    public void FooterFitsItsButtonsAndTurnsThemOnOneByOne()
    {
        var footer = Program.Paint(4);
        var rect = footer.GetComponent<RectTransform>();
        Program.Until(() => rect.sizeDelta.x > 0);
        // 880 = 4 × (200 + 20), the cell size plus spacing for each of four buttons.
        Assert.Equal(880, rect.sizeDelta.x);
        Program.Until(() => footer.GetChild(0).gameObject.activeSelf);
        // Buttons are activated one per frame, so the second is still off when the first comes on.
        Assert.False(footer.GetChild(1).gameObject.activeSelf);
        footer.GetComponent<ContentFitter>().ChangeSizeByDeleting1Row();
        // With one button fewer, 3 × 220 = 660.
        Assert.Equal(660, rect.sizeDelta.x);
    }
}
