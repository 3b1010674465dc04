using System;
using System.IO;
using System.Linq;
using SaveSystem;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test saves into a folder of its own and starts the example's scene there.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid()) + "/";

    protected SceneTest()
    {
        ConstHelper.winVistaLocation = ConstHelper.winXPLocation = folder;
        Host.Build();
    }

    public void Dispose()
    {
        Engine.Clear();
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }

    protected static GameObject Find(string name)
    {
        return Engine.Objects.FirstOrDefault(g => g.name == name);
    }
}
