using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene with nothing saved.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Loop.Clear();
        PlayerPrefs.DeleteAll();
    }
}
