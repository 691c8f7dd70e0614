using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void PlayShowsTheLoadingBarAndLoadsTheGame()
    {
        Do("click Play", "wait 0");
        Assert.Equal("Loading...", Text("Loading Text"));
        Assert.Equal(0.3f, Bar("Loading"));
        Do("wait 0.1");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Equal("Score: 0", Text("Score"));
        Assert.Null(GameObject.Find("Play"));
    }
}
