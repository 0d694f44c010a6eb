using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scripts and the stand-in keep static state, so scenes must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new scene built by the example's own code, driven with the host's commands, with EnemyScript's
/// events recorded.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly Scene scene = new Scene();
    protected readonly List<string> events = new List<string>();
    private readonly Action killed, exited, civilian, reached;

    protected SceneTest()
    {
        EnemyScript.OnEnemyKilled += killed = () => events.Add("killed");
        EnemyScript.OnEnemyExit += exited = () => events.Add("exit");
        EnemyScript.OnCivilianKilled += civilian = () => events.Add("civilian" + (Constants.CivillianWasCop ? " cop" : ""));
        EnemyScript.OnStaticTargetReached += reached = () => events.Add("reached");
    }

    public void Dispose()
    {
        EnemyScript.OnEnemyKilled -= killed;
        EnemyScript.OnEnemyExit -= exited;
        EnemyScript.OnCivilianKilled -= civilian;
        EnemyScript.OnStaticTargetReached -= reached;
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
            Program.Execute(scene, line);
    }

    protected EnemyScript Enemy(int index)
    {
        return scene.enemies[index];
    }

    protected static string State(Component component)
    {
        return component.GetComponent<Animator>().state;
    }
}
