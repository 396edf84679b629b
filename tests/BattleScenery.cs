using UnityEngine;

namespace Program.Tests;

/// <summary>
/// Issue 4, job 11 (clouds, tree): nothing the game prints shows them, so the level scene is loaded
/// in this process through Resources and run with the stand-in's frame loop. The engine's statics are
/// process-wide: the tests that load it in this process share one collection, so they never run at once.
/// </summary>
[Collection("Engine in process")]
public class BattleScenery
{
    [Fact]
    public void CloudsDriftAndTheTreeSwingsWhenAMonsterWalksIn()
    {
        // Naming the game's types loads its assembly before the prefab loader looks them up.
        var level = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Scenes/Level1"));
        Transform cloud = level.GetComponentInChildren<EffectCloud>().GetComponentInChildren<Cloud>().transform;
        Vector3 start = cloud.position;
        Transform tree = level.GetComponentInChildren<TreeSwing>().transform;
        var swing = tree.Find("SceneObj").GetComponent<Animation>();

        Host.Frames(30);
        Assert.NotEqual(start, cloud.position);
        Assert.False(swing.isPlaying);

        var monster = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Avatar/Zombie"));
        monster.transform.position = tree.position;
        Host.Frames(2);
        Assert.True(swing["TreeSwing"].enabled);
    }
}
