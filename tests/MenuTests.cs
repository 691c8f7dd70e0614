/*
 * Drives the menu and the pause screen through clicks, key holds and slider settings. These tests
 * begin in the menu that the Play base leaves after starting the host, and call StartGame when
 * they need the Game scene. Restarting the host on the same prefs file shows whether the volume
 * settings are stored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void PlayShowsTheLoadingBarAndLoadsTheGame()
    {
        // One step after the click the loading bar shows 0.3 with Loading... on screen. 0.1 s
        // later the Game scene is active with score 0, and the menu's Play button is gone.
        Do("click Play", "wait 0");
        Assert.Equal("Loading...", Text("Loading Text"));
        Assert.Equal(0.3f, Bar("Loading"));
        Do("wait 0.1");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Equal("Score: 0", Text("Score"));
        Assert.Null(GameObject.Find("Play"));
    }

    [Fact]
    public void OptionsShowTheVolumeSlidersWhoseValuesSetAndOutlastARestart()
    {
        Do("click Options");
        // Music sets the volume of the Options object's audio source and SFX sets the volumeScale
        // of its EnemySounds; a second Options click hides both sliders.
        Do("set Music 0.2", "set SFX 0.3");
        var options = GameObject.Find("Options");
        Assert.Equal(0.2f, options.GetComponent<AudioSource>().volume);
        Assert.Equal(0.3f, options.GetComponent<EnemySounds>().volumeScale);
        Do("click Options");
        Assert.Null(Bar("Music"));
        Assert.Null(Bar("SFX"));

        // Starting the host again on the same prefs file must show the sliders at the stored
        // values, and the game's VolumeManager and fire sound must use them.
        Host.Start(prefs);
        Do("click Options");
        Assert.Equal(0.2f, Bar("Music"));
        Assert.Equal(0.3f, Bar("SFX"));
        StartGame();
        var volume = GameObject.Find("GameManager").GetComponent<VolumeManager>();
        Assert.Equal(0.2f, volume.volumeBar.value);
        Assert.Equal(0.3f, volume.volumeSFX.value);
        Assert.Equal(0.2f, volume.volumeSource.volume);
        Assert.Contains("[sound] fire at volume 0.3", Heard("hold Space 0"));
    }

    [Fact]
    public void ExitInTheMenuAndCloseOnThePauseScreenEndTheProgram()
    {
        // Exit quits from the menu. After a fresh start, Escape then Close quits from the game.
        Do("click Exit");
        Assert.True(Engine.quit);
        Host.Start(prefs);
        StartGame();
        Do("hold Escape 0", "click Close");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EscapeStopsTimeAndShowsThePauseScreenThenResumes()
    {
        StartGame();
        // A shot is fired before pausing so the test can check that it stays put.
        Do("hold Space 0", "hold Escape 0");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Paused", Text("Paused"));
        Assert.NotNull(GameObject.Find("Close"));
        Assert.NotNull(GameObject.Find("Menu"));
        Assert.NotNull(Bar("Music"));
        Assert.NotNull(Bar("SFX"));
        Assert.True(Cursor.visible);
        var shot = Spawned("Player Projectile")[0].transform.position;
        // Holding W for 3 s while paused must leave the player at z -8, the shot in place, heat at
        // 1 and no enemies, because the time scale is 0.
        Do("hold W 3");
        Assert.Equal(-8f, Player.position.z);
        Assert.Equal(shot, Spawned("Player Projectile")[0].transform.position);
        Assert.Equal(1f, Bar("Overheat"));
        Assert.Empty(Tagged("Enemy"));

        Do("hold Escape 0");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Text("Paused"));
        Assert.Null(GameObject.Find("Close"));
        Assert.Null(GameObject.Find("Menu"));
        Assert.Null(Bar("Music"));
        Assert.False(Cursor.visible);
        Do("hold W 0.5");
        Assert.True(Player.position.z > -8f);
    }

    [Fact]
    public void MenuOnThePauseScreenLoadsTheMenuAndTheNextGameRuns()
    {
        StartGame();
        // After going back to the menu, a new game must run normally: 0.5 s of W gives z -3, as in
        // a first game.
        Do("hold Escape 0", "click Menu", "wait 0.1");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        StartGame();
        Do("hold W 0.5");
        Assert.Equal(-3f, Player.position.z, 1);
    }
}
