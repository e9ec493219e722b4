// Each test drives the game as the example does: its scene builders, its typed commands and the
// stand-in's frame loop. The stand-in's state is static, so the tests share one class and run in turn.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static FruitCollision.FruitType;

public class GameTests
{
    /// <summary>
    /// Same start as Main: the first frame builds the scene at its end, and the second runs Start
    /// on its scripts.
    /// </summary>
    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Example.Command("wait 2");
    }

    /// <summary>
    /// Gives null for an absent or inactive object, which the tests use to check that a screen or
    /// panel is hidden.
    /// </summary>
    static GameObject Find(string name) => Engine.Scene().FirstOrDefault(o => o.name == name);

    static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;

    /// <summary>
    /// The holders have no SpriteRenderer of their own, so this finds the held fruit copied under
    /// them.
    /// </summary>
    static SpriteRenderer Held(string holder) => Find(holder).GetComponentInChildren<SpriteRenderer>();

    static T[] All<T>() => Engine.Scene().SelectMany(o => o.GetComponents<T>()).ToArray();

    /// <summary>
    /// Copies a physical prefab as a new scene root; the Vector2 converts to a Vector3 with z = 0.
    /// </summary>
    static GameObject Place(FruitCollision.FruitType type, float x, float y) =>
        Object.Instantiate(Example.fruits[(int)type], new Vector2(x, y), Quaternion.identity);

    [Fact]
    public void MenuShowsTheSavedSkinAndSelectsAnother()
    {
        // Saved before loading, so the menu's first Start already sees skin 1.
        PlayerPrefs.SetInt("skin", 1);
        Load("Menu");
        Assert.Equal("Planets selected", Text("Selected skin"));
        Example.Command("click Skins");
        GameObject[] previews = Engine.Scene().Where(o => o.name == "Skin preview").ToArray();
        Assert.Equal(new[] { "Fruits", "Planets" }, previews.Select(p => p.GetComponentInChildren<TMP_Text>().text));
        Assert.Equal(new[] { "Fruits watermelon", "Planets watermelon" }, previews.Select(p => p.GetComponentInChildren<Image>().sprite.name));
        Example.Command("click Fruits");
        Assert.Equal("Fruits selected", Text("Selected skin"));
        Example.Command("click Close");
        Assert.Null(Find("Skins panel"));
    }

    [Fact]
    public void PlaySavesTheSkinThatTheGameWears()
    {
        PlayerPrefs.SetInt("skin", 0);
        Load("Menu");
        Example.Command("click Skins");
        Example.Command("click Planets");
        Example.Command("click Play");
        Assert.Equal(1, PlayerPrefs.GetInt("skin"));
        Assert.StartsWith("Planets ", Held("Fruit holder").sprite.name);
        Assert.StartsWith("Planets ", Held("Next fruit").sprite.name);
        Assert.Equal(Example.skins[1].sprites, Example.fruits.Select(f => f.GetComponent<SpriteRenderer>().sprite));
        Assert.Equal(Example.skins[1].sprites, All<Image>().Select(i => i.sprite));
    }

    [Fact]
    public void QuitStopsTheExample()
    {
        Load("Menu");
        // quitCalled is static and would stay set from an earlier click, so it is cleared first.
        Application.quitCalled = false;
        Example.Command("click Quit");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void CloudStopsAtTheWallsLimitAndMovesBack()
    {
        Load("Game");
        Transform holder = Find("Fruit holder").transform;
        // The wall at 3, minus 0.5, half the held fruit's width and safeDistance 0.1: a held fruit
        // of scale 0.5 gives 3 - 0.5 - 0.25 - 0.1 = 2.15.
        float limit = 3 - 0.5f - Held("Fruit holder").transform.localScale.x / 2 - 0.1f;
        Example.Command("right 100");
        Assert.Equal(limit, holder.position.x, 3);
        Example.Command("left 100");
        Assert.Equal(-limit, holder.position.x, 3);
    }

    [Fact]
    public void DropSpawnsTheHeldFruitThenWaitsForTheCooldown()
    {
        Load("Game");
        Vector3 at = Find("Fruit holder").transform.position;
        string held = Held("Fruit holder").sprite.name, next = Held("Next fruit").sprite.name;
        Example.Command("drop");
        // Held fruits carry no FruitCollision, so the dropped fruit is the only one in the scene.
        FruitCollision dropped = Assert.Single(All<FruitCollision>());
        Assert.Equal(held, dropped.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(at.y, dropped.transform.position.y);
        // The x may spread by randomSpreadX, 0.05, on either side of the holder.
        Assert.InRange(dropped.transform.position.x, at.x - 0.05f, at.x + 0.05f);
        Assert.Equal(next, Held("Fruit holder").sprite.name);
        // Sent straight after the first, within the 0.5 dropCooldown.
        Example.Command("drop");
        Assert.Single(All<FruitCollision>());
    }

    [Fact]
    public void EqualFruitsMergeAndScoreThePairsOwnEntry()
    {
        Load("Game");
        Place(cherry, -1, -2);
        // The two are 0.3 apart, so the engine's circle test sees them touch in the next frame.
        Place(cherry, -0.7f, -2);
        Example.Command("wait 1");
        FruitCollision merged = Assert.Single(All<FruitCollision>());
        Assert.Equal(strawberry, merged.type);
        // The pair's midpoint is -0.85, inside this range.
        Assert.InRange(merged.transform.position.x, -0.9f, -0.8f);
        AudioSource sound = Find("Sound").GetComponent<AudioSource>();
        Assert.True(sound.isPlaying);
        Assert.Equal(1 * 0.18181819f + 0.4f, sound.pitch, 4);
        Assert.Equal("1", Text("Score text"));

        Place(watermelon, 5, -2);
        Place(watermelon, 5.5f, -2);
        Example.Command("wait 1");
        Assert.Single(All<FruitCollision>());
        // The watermelons sit far from the strawberry at -0.85; the score going from 1 to 67 means
        // 66 for this pair.
        Assert.Equal("67", Text("Score text"));

        Place(cherry, -5, -2);
        Place(strawberry, -4.7f, -2);
        Example.Command("wait 1");
        // The earlier strawberry and these two unmerged fruits make three.
        Assert.Equal(3, All<FruitCollision>().Length);
        Assert.Equal("67", Text("Score text"));
    }

    [Fact]
    public void FruitAboveTheLineEndsTheGameAndKeepsTheBestScore()
    {
        PlayerPrefs.SetInt("HighScore", 0);
        Load("Game");
        Place(cherry, -1, -2);
        Place(cherry, -0.7f, -2);
        Example.Command("wait 1");
        Example.Command("drop");
        // Counting the drop's frame, 150 frames (3.0 s of 0.02 each) have passed at this check and
        // 153 at the next one.
        Example.Command("wait 149");
        Assert.Null(Find("Gameover screen"));
        Example.Command("wait 3");
        Assert.NotNull(Find("Gameover screen"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));

        // Each click runs two frames, enough for a scene that its listener loads to be built and
        // started.
        Example.Command("click Restart");
        Example.Command("click Play");
        Assert.Equal("1", Text("Best score text"));
        Example.Command("drop");
        Example.Command("wait 152");
        Assert.NotNull(Find("Gameover screen"));
        // A game that scored nothing leaves the saved best of 1 unchanged.
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
    }

    // Three touching cherries and a drop in one frame: one pair merges, one merged fruit is spawned,
    // one score counts and the drop still spawns its fruit.
    [Fact]
    public void OneMergeSpawnAndScorePerFrame()
    {
        Load("Game");
        Place(cherry, -1, -2);
        Place(cherry, -0.8f, -2);
        // Pairwise distances are 0.2, 0.22 and 0.22, so all three cherries touch each other in the
        // same frame as the drop.
        Place(cherry, -0.9f, -1.8f);
        string held = Held("Fruit holder").sprite.name;
        Example.Command("drop");
        FruitCollision[] fruits = All<FruitCollision>();
        // The order follows Engine.roots, to which each Instantiate appends.
        Assert.Equal(new[] { cherry, strawberry }, fruits.Take(2).Select(f => f.type));
        Assert.Equal(held, fruits[2].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("1", Text("Score text"));
    }

    [Fact]
    public void DippingBelowTheLineResetsTheTimer()
    {
        Load("Game");
        GameObject fruit = Place(cherry, 0, 5);
        Example.Command("wait 80");
        // 80 frames at y 5, one at y 0, then 80 more: 161 in all, more than the 152 that ended the
        // game in the test before, yet no gameover.
        fruit.transform.position = new Vector2(0, 0);
        Example.Command("wait 1");
        fruit.transform.position = new Vector2(0, 5);
        Example.Command("wait 80");
        Assert.Null(Find("Gameover screen"));
    }
}
