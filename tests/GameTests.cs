using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void SplashLoadsTheMainMenuAfterThreeSeconds()
    {
        Engine.builders["Splash"] = () => new GameObject("Splash").AddComponent<Splash>();
        Engine.builders["MainManager"] = () => { };
        Engine.Load("Splash");
        Engine.Run(3);
        Assert.Equal("MainManager", Engine.scene);
    }
}
