// The game's jobs (../shared/JOBS.md) and the rules they rest on, run through the scenes of play/ on the stand-in engine.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static AudioSource[] Channels() => AudioManager.AudioManagerInstance.gameObject.GetComponents<AudioSource>();

    // New Game from the main menu, Start clicked, then frames.
    static Snowball Roll(int frames)
    {
        Scenes.Load("MainMenu");
        Find<MainMenuController>("MainMenu").NewGame("Game");
        Scenes.Run(1);
        Find<IntroductionHandler>("Introduction").StartGame();
        Scenes.Run(frames);
        return Find<Snowball>("Snowball");
    }

    // Puts the obstacle's prefab in the ball's way and rolls into it.
    static GameObject Hit(string prefab)
    {
        var ball = GameObject.Find("Snowball").transform;
        var obstacle = (GameObject)Object.Instantiate(Scenes.Prefabs[prefab], ball.position + ball.GetComponent<Rigidbody>().velocity.normalized * 3, Quaternion.identity);
        Scenes.Run(10);
        return obstacle;
    }

    [Fact]
    public void NewGameResetsTheScoreAndLoadsTheGame()
    {
        ScoreController.IncrementScore(5);
        Roll(0);
        Assert.Equal("Game", Engine.Scene);
        Assert.Equal(0, ScoreController.GetScore());
    }

    [Fact]
    public void MenuPanelsSlideInSwapAndSlideOutOnce()
    {
        Scenes.Load("MainMenu");
        var menu = Find<MainMenuController>("MainMenu");
        var options = Find<Animator>("OptionsPanel");
        var credits = Find<Animator>("CreditsPanel");
        menu.TogglePanel(options.gameObject);
        Assert.True(options.GetBool("SlideIn"));
        menu.TogglePanel(credits.gameObject);
        Assert.False(options.GetBool("SlideIn"));
        Assert.True(credits.GetBool("SlideIn"));
        menu.TogglePanel(credits.gameObject);
        Assert.False(credits.GetBool("SlideIn"));
        menu.TogglePanel(credits.gameObject);
        menu.CloseExitPanel(null);
        Assert.False(credits.GetBool("SlideIn"));
        menu.TogglePanel(credits.gameObject);
        Assert.True(credits.GetBool("SlideIn"));
        menu.CloseExitPanel(null);
        credits.SetBool("SlideIn", true);
        menu.CloseExitPanel(null);
        Assert.True(credits.GetBool("SlideIn"));
    }

    [Fact]
    public void ExitQuitsFromTheMainAndPauseMenus()
    {
        Scenes.Load("MainMenu");
        Find<MainMenuController>("MainMenu").ExitGame();
        Assert.True(Engine.Quitting);
        Roll(0);
        Scenes.Run(1, "Pause");
        Find<PauseMenu>("PauseMenu").ExitGame();
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void OneAudioManagerIsKeptAndSetsTheVolumes()
    {
        Scenes.Load("MainMenu");
        var kept = AudioManager.AudioManagerInstance;
        kept.AdjustMusicVolume(0.5f);
        kept.AdjustSFXVolume(0.2f);
        Find<MainMenuController>("MainMenu").NewGame("Game");
        Scenes.Run(1);
        Assert.Same(kept, Assert.Single(Object.FindObjectsOfType<AudioManager>()));
        Assert.Equal("MainMusic", Find<AudioSource>("Music").clip.name);
        Assert.Equal(0.5f, Find<AudioSource>("Music").volume);
        Assert.All(Channels(), s => Assert.Equal(0.2f, s.volume));
    }

    [Fact]
    public void EffectChannelsCycleBackToTheFirst()
    {
        Scenes.Load("MainMenu");
        for (int i = 0; i <= 15; i++)
        {
            AudioManager.AudioManagerInstance.PlaySFX(new AudioClip { name = "sound" + i });
        }
        Assert.Equal("sound15", Channels()[0].clip.name);
        Assert.Equal("sound14", Channels()[14].clip.name);
    }

    [Fact]
    public void TheGameWaitsPausedUntilStart()
    {
        Scenes.Load("Game");
        Scenes.Run(10, "Left");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new Vector3(0, 1, 0), GameObject.Find("Snowball").transform.position);
        Assert.Null(GameObject.Find("PlayerUI"));
        Find<IntroductionHandler>("Introduction").StartGame();
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find<pInput>("Snowball").enabled);
        Assert.NotNull(GameObject.Find("PlayerUI"));
    }

    [Fact]
    public void LeftAndRightSteerAndBothJumpFromTheGroundOnly()
    {
        var body = Roll(20).GetComponent<Rigidbody>();
        Scenes.Run(20, "Left");
        Assert.True(body.velocity.x < -1);
        Scenes.Run(1, "Right");
        Assert.True(body.velocity.x > 0);
        Scenes.Run(1, "Left", "Right");
        float jump = body.velocity.y;
        Assert.True(jump > 4);
        Scenes.Run(5, "Left", "Right");
        Assert.True(body.velocity.y < jump - 1);
    }

    [Fact]
    public void PauseStopsTimeAndItsMenuSwapsPanels()
    {
        Roll(5);
        Scenes.Run(1, "Pause");
        Assert.Equal(0, Time.timeScale);
        var menu = Find<PauseMenu>("PauseMenu");
        menu.DisplayOptions();
        Assert.Null(GameObject.Find("MainPanel"));
        menu.DisplayMain();
        Assert.Null(GameObject.Find("OptionsPanel"));
        Scenes.Run(1);
        Scenes.Run(1, "Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("PauseMenu"));
        menu.MainMenu();
        Scenes.Run(1);
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void PauseMenuSlidersSetTheVolumes()
    {
        Roll(5);
        Scenes.Run(1, "Pause");
        Find<PauseMenu>("PauseMenu").DisplayOptions();
        Find<Slider>("MusicSlider").value = 0.3f;
        Find<Slider>("SFXSlider").value = 0.2f;
        Scenes.Run(1);
        Assert.Equal(0.3f, Find<AudioSource>("Music").volume);
        Assert.All(Channels(), s => Assert.Equal(0.2f, s.volume));
    }

    [Fact]
    public void RollingGrowsTheBallHoldsItsSpeedThrowsSnowAndMovesTheSun()
    {
        var ball = Roll(50);
        var body = ball.GetComponent<Rigidbody>();
        Assert.True(ball.Growth > 0.5f);
        Assert.True(ball.SnowParticlesLeft.particleCount > 0);
        Assert.Equal(ball.transform.position + new Vector3(0, 100, 0), GameObject.Find("Sun").transform.position);
        body.velocity = body.velocity.normalized * 300;
        Scenes.Run(1);
        Assert.InRange(body.velocity.magnitude, 149.9f, 150.1f);
        body.velocity = body.velocity.normalized * 2;
        Scenes.Run(1);
        Assert.InRange(body.velocity.magnitude, 17.9f, 18.1f);
    }

    [Fact]
    public void ObstaclesChangeTheBallNeverBelowItsStartSizeAndGo()
    {
        var ball = Roll(20);
        var body = ball.GetComponent<Rigidbody>();
        var purity = ball.GetComponent<PurityControl>();
        Assert.True(Hit("Rock") == null);
        Assert.InRange(ball.transform.localScale.x, 1, 1.2f);
        Assert.Equal(0.05f, purity.GetDirtVal());
        Assert.Contains(Channels(), s => s.clip?.name.StartsWith("RockHit") == true);
        float size = ball.transform.localScale.x;
        Assert.True(Hit("SnowMan") == null);
        Assert.InRange(ball.transform.localScale.x - size, 2, 2.5f);
        var squirrel = Hit("Squirrel");
        Assert.Equal(0.05f, purity.GetPeeVal());
        var offset = squirrel.transform.position - ball.transform.position;
        Scenes.Run(10);
        Assert.InRange((squirrel.transform.position - ball.transform.position - offset).magnitude, 0, 0.01f);
        float speed = body.velocity.magnitude;
        Hit("Santa");
        Assert.True(body.velocity.magnitude > (speed + 8) * 1.1f);
    }

    [Fact]
    public void DirtAndPeeStopAtOneAndSetTheMask()
    {
        var purity = Roll(1).GetComponent<PurityControl>();
        purity.AddDirt(0.25f);
        purity.AddPee(2);
        Assert.Equal(0.75f, purity.PurityMaterial.GetFloat("_DirtMaskVal"));
        Assert.Equal(1, purity.GetPeeVal());
        Assert.Equal(0, purity.PurityMaterial.GetFloat("_PeeMaskVal"));
    }

    [Fact]
    public void ADirtyBallExplodesAndTheEndingShowsTheScoreFloored()
    {
        var ball = Roll(20);
        ball.GetComponent<PurityControl>().AddDirt(0.95f);
        Hit("Rock");
        Assert.False(ball.GetComponent<Renderer>().enabled);
        Assert.True(ball.GetComponent<Rigidbody>() == null);
        ScoreController.IncrementScore(0.7f);
        float score = ScoreController.GetScore();
        Scenes.Run(150);
        var text = Find<Text>("EndText");
        Assert.Equal("CONGRATULATIONS\n YOUR SCORE\n " + Mathf.Floor(score), text.text);
        Assert.Equal("EndMusic", Find<AudioSource>("Music").clip.name);
        var colour = text.color;
        Scenes.Run(1);
        Assert.NotEqual(colour, text.color);
        Find<EndingScreenController>("EndingScreen").NewGame("Game");
        Scenes.Run(1);
        Assert.Equal("Game", Engine.Scene);
        Assert.Equal(0, ScoreController.GetScore());
    }

    [Fact]
    public void GroundedFramesScoreAndTheHudShowsIt()
    {
        Roll(30);
        Assert.True(ScoreController.GetScore() > 0);
        Assert.Equal("Score: " + ScoreController.GetScore(), Find<Text>("Score").text);
        Assert.Equal("Purity: X10", Find<Text>("PurityMultiplier").text);
        Assert.Equal("Size: X1", Find<Text>("SizeMultiplier").text);
        Assert.Equal("Speed: X1", Find<Text>("SpeedMultiplier").text);
    }

    [Fact]
    public void TheCameraFollowsPullsBackAndShakes()
    {
        var ball = Roll(50);
        var camera = Find<Camera>("Main Camera");
        Assert.InRange((camera.transform.position - ball.transform.position).magnitude - 4 * ball.Growth, 29.5f, 30.5f);
        Assert.InRange(camera.WorldToViewportPoint(ball.transform.position).x, 0.49f, 0.51f);
        Scenes.Run(1, "Pause");
        var still = camera.transform.position;
        Scenes.Run(1);
        Assert.Equal(still, camera.transform.position);
        Scenes.Run(1, "Alpha3");
        Assert.NotEqual(still, camera.transform.position);
    }

    [Fact]
    public void PlanesAreLaidAheadWithObstaclesAndDroppedBehind()
    {
        Roll(200);
        var planes = Object.FindObjectsOfType<TriggerPlane>();
        var front = planes.OrderBy(p => p.coords.y).Last();
        Assert.True(front.coords.y >= 3);
        Assert.DoesNotContain(planes, p => p.coords.y < front.coords.y - 2);
        Assert.Equal(5, front.transform.Cast<Transform>().Count());
    }

    [Fact]
    public void EditorKeysWorkOnlyInTheEditor()
    {
        var ball = Roll(20);
        var body = ball.GetComponent<Rigidbody>();
        var purity = ball.GetComponent<PurityControl>();
        float speed = body.velocity.magnitude;
        Scenes.Run(1, "Alpha1", "Alpha5");
        Assert.Equal(0, purity.GetDirtVal());
        Assert.InRange(body.velocity.magnitude - speed, 0, 0.5f);
        Application.isEditor = true;
        Scenes.Run(1);
        Scenes.Run(1, "Alpha1", "Alpha5");
        Scenes.Run(1, "Alpha2");
        Application.isEditor = false;
        Assert.Equal(0.05f, purity.GetDirtVal());
        Assert.Equal(0.05f, purity.GetPeeVal());
        Assert.InRange(body.velocity.magnitude / speed, 1.15f, 1.3f);
    }

    [Fact]
    public void TheDancingSquirrelSwaysAndHops()
    {
        Scenes.Load("MainMenu");
        SceneManager.LoadScene("EndingScene");
        Scenes.Run(1);
        var squirrel = GameObject.Find("DancingSquirrel").transform;
        var start = (squirrel.position, squirrel.eulerAngles);
        Scenes.Run(10);
        Assert.NotEqual(start, (squirrel.position, squirrel.eulerAngles));
    }
}
