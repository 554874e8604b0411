using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : World
{
    [Fact]
    public void SplashLoadsTheMainMenu()
    {
        Load("Splash");
        Add<LoadMenu>(Obj("Loader"));

        Frame();

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
