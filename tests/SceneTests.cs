/*
 * Unity tests run under xUnit check a launch logo's fade and its single callback, the choice of a
 * fixed-width or fixed-height UI root from screen size, carpet scaling, and the removal of land
 * decorations. Each test builds its own GameObjects and checks component state after direct calls
 * or after Host.Frames steps. Destroyed objects are checked with == null, which Unity reports as
 * true once an object is destroyed.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
    class Receiver : MonoBehaviour
    {
        public int Calls;
        void OnLogoOver() => Calls++;
    }

    [Fact]
    public void LogoFadesInAndOutThenReportsOnceAndGoes()
    {
        var receiver = new GameObject("Receiver").AddComponent<Receiver>();
        var logo = (GameObject)Object.Instantiate(Resources.Load("Launch/Logo"));
        logo.AddComponent<Logo>().Initialize(receiver.gameObject, "OnLogoOver");
        var sprite = logo.transform.FindChild("RootCamera/Sprite").GetComponent<UISprite>();
        // Alpha starts at 0 and must read 1 after 36 frames; 30 more frames must bring exactly one
        // OnLogoOver call and a destroyed logo.
        Assert.Equal(0, sprite.alpha);
        Host.Frames(36);
        Assert.Equal(1, sprite.alpha);
        Host.Frames(30);
        Assert.True(receiver.Calls == 1 && logo == null);
    }

    [Fact]
    public void ResolutionHandlePicksTheFixedSideAndScalesTheRoot()
    {
        Assert.Null(RuntimeUtil.AddResolutionHandle(null));
        (Screen.width, Screen.height) = (1136, 640);
        var wide = RuntimeUtil.AddResolutionHandle(new GameObject("Wide"));
        (Screen.width, Screen.height) = (1024, 768);
        var square = RuntimeUtil.AddResolutionHandle(new GameObject("Square"));
        Host.Frames(1);
        (Screen.width, Screen.height) = (960, 640);
        // 1136x640 is wider than 1024x768, so the first handle fixes height at 640 and the second
        // fixes width at 960; scale y is 2 over the fixed height, and 960*768/1024 = 720 gives
        // 2/720.
        Assert.True(wide is UIFixedHeightRoot && wide.fixedValue == 640 && wide.transform.localScale.y == 2f / 640);
        Assert.True(square is UIFixedWidthRoot && square.fixedValue == 960 && square.transform.localScale.y == 2f / 720);
    }
}

public class SceneTests
{
    [Fact]
    public void SetCarpetScalesParentAndTilesMaterialClamped()
    {
        var parent = new GameObject("Parent");
        var carpet = new GameObject("Carpet");
        carpet.transform.parent = parent.transform;
        var material = carpet.AddComponent<Renderer>().material;
        var tiling = carpet.AddComponent<CarpetTiling>();
        // In each case the tile is five times the scale; -1 and 9 check the clamped low and high
        // ends.
        foreach (var (level, scale, tile) in new[] { (2, 0.35f, 1.75f), (-1, 0.25f, 1.25f), (9, 0.5f, 2.5f) })
        {
            tiling.SetCarpet(level);
            Assert.Equal(new Vector3(scale, scale, scale), parent.transform.localScale);
            Assert.Equal(new Vector2(tile, tile), material.mainTextureScale);
        }
    }

    [Fact]
    public void UpdateStateRemovesDecorationsUpToTheCarpetLevel()
    {
        var decorations = new LandDecorate[3];
        // Decorations get levels 1 to 3, and UpdateState(2) must remove the first two and keep
        // level 3.
        for (int level = 0; level < 3; level++)
        {
            (decorations[level] = new GameObject("Decoration").AddComponent<LandDecorate>()).Level = level + 1;
            decorations[level].UpdateState(2);
        }
        Assert.True(decorations[0] == null && decorations[1] == null && decorations[2] != null);
    }
}
