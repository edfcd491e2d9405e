using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    private static GameObject Find(string tag) => GameObject.FindGameObjectsWithTag(tag).Last();

    [Fact]
    public void StartALevel()
    {
        Program.Start();
        var sword = Find("Sword");
        Assert.Equal("Swords: 3", GameController.Instance.swordsText.text);
        Assert.Equal(new Vector3(0, 1, 0), sword.transform.position);
        Assert.Equal(new Vector3(0, 1, -4), Find("MainCamera").transform.position);
        Assert.Equal(new Vector3(0, 1, 1), Find("Player").transform.position);
        var rotation = sword.transform.rotation;
        Engine.Frame();
        Assert.NotEqual(rotation, sword.transform.rotation);
        Assert.Equal(new Vector3(0, 1, 0), sword.transform.position);
    }
}
