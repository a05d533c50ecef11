using System;
using System.Reflection;
using API;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene, with the stand-in server running.</summary>
public abstract class SceneTest : IDisposable
{
    protected static readonly GameServer.Server Server = new GameServer.Server();
    protected GameScene scene = new GameScene();

    protected SceneTest()
    {
        Host.Reset();
        BaseApi.serverUrl = Server.Url;
        SceneManager.activeSceneName = "Canyon";
    }

    public void Dispose() => Host.Reset();

    /// <summary>The scene's track and HUD, and whatever else the test adds, after one frame.</summary>
    protected void LoadHud(Action more = null)
    {
        Host.Load(() =>
        {
            scene.BuildTrack();
            scene.BuildHud();
            more?.Invoke();
        });
        Host.Step();
    }

    protected static T Get<T>(object target, string field)
    {
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (info != null)
                return (T) info.GetValue(target);
        }
        throw new MissingFieldException(field);
    }
}
