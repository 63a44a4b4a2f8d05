/*
 * Checks the pet dragon in the started scene: its walk to the cave front, its wandering, chasing
 * sheep, being swapped for another prefab, reacting to taps and waiting in the tutorial. The live
 * pet is taken as the first child of the cave's dragon container, and its private dragonState
 * field is read through World.Private. Test sheep are built with a body child at a chosen spot and
 * registered with a flock, and distances are measured to that body.
 */
using UnityEngine;
using Velvomex.Renrevel.Iso;
using Xunit;

public class DragonTests
{
    static LittleDragonController Pet(Scene s) => s.cave.dragonContainer.GetChild(0).GetComponent<LittleDragonController>();
    static DragonState State(LittleDragonController pet) => World.Private<DragonState>(pet, "dragonState");

    static Sheep AddSheep(FlockingController flock, Vector3 at)
    {
        var sheep = Scene.Child("Sheep", flock.transform).AddComponent<Sheep>();
        sheep.body = Scene.Child("Body", sheep.transform, at).transform;
        flock.AddSheep(sheep);
        return sheep;
    }

    static float Gap(LittleDragonController pet, Transform t) => Vector3.Distance(pet.transform.position, t.position);

    [Fact]
    public void ThePetReachesTheCaveFrontAndStartsWandering()
    {
        var scene = World.Start();
        var pet = Pet(scene);
        var front = GameObject.Find("DragonTargetPositions").GetComponent<LittleDragonPositions>().caveFront;
        Engine.Run(1);
        Assert.Equal(1, pet.dragonAnimator.GetInteger("dragonState"));
        // The prefab's animator stays at 0, which shows that the state change went to the spawned
        // copy.
        Assert.Equal(0, scene.dragonPrefabs[0].GetComponent<LittleDragonController>().dragonAnimator.GetInteger("dragonState"));

        // Within 10 s of start the pet is less than 1 from the cave front, and 10 s later it has
        // wandered more than 2 away.
        Engine.Run(9);
        Assert.True(Gap(pet, front) < 1);
        Engine.Run(10);
        Assert.True(Gap(pet, front) > 2);
    }

    [Fact]
    public void ThePetChasesTheNewestActiveSheepAndStopsWhenTheyGoIn()
    {
        var scene = World.Start();
        var pet = Pet(scene);
        Engine.Run(10);
        // The sheep are added after 10 s; with two active sheep, the pet goes for the one added
        // last.
        var first = AddSheep(scene.factory.flockingController, new Vector3(12, 0, 8));
        var newest = AddSheep(scene.factory.flockingController, new Vector3(6, 0, 14));
        Engine.Run(15);
        Assert.True(Gap(pet, newest.body) < 3);

        // A deactivated sheep drops out of the chase: the pet turns to the other within 6 s, and
        // with none left it moves beyond 6 from the last one.
        newest.gameObject.SetActive(false);
        Engine.Run(6);
        Assert.True(Gap(pet, first.body) < 3);
        first.gameObject.SetActive(false);
        Engine.Run(6);
        Assert.True(Gap(pet, first.body) > 6);
    }

    [Theory]
    [InlineData(1, "LittleDragon1(Clone)")]
    [InlineData(7, "LittleDragon2(Clone)")]
    [InlineData(0, "LittleDragon1(Clone)")]
    public void ThePetInUseComesFromTheSaveInsideThePrefabs(int saved, string prefab)
    {
        // DogUseKey is saved during startup; 1 and 0 both spawn LittleDragon1, and 7 spawns
        // LittleDragon2.
        var scene = World.Start(() => PlayerPrefs.SetInt("DogUseKey", saved));
        Assert.Equal(prefab, Pet(scene).name);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(20)]
    [InlineData(60)]
    public void AChangeOfPetBringsTheOldOneHomeAndSpawnsTheNewPrefab(float askAt)
    {
        var scene = World.Start();
        var old = Pet(scene);
        // The swap is asked for at 1, 20 or 60 s; the old pet survives the first 0.5 s and is
        // destroyed by 10 s, leaving one child, the new prefab, heading to the cave front.
        Engine.Run(askAt);
        scene.cave.UseDragon(2);
        Engine.Run(0.5f);
        Assert.True(old);
        Engine.Run(9.5f);

        Assert.False(old);
        Assert.Equal(1, scene.cave.dragonContainer.childCount);
        Assert.Equal("LittleDragon2(Clone)", Pet(scene).name);
        Assert.Equal(DragonState.ComeToCaveFront, State(Pet(scene)));
    }

    [Fact]
    public void ATapWhileWalkingPlaysTheWalkEmotionAndStopsItFor4_5s()
    {
        var scene = World.Start();
        var pet = Pet(scene);
        // Steps at most 3000 frames (60 s) until the pet walks, then 2 s more so that it is mid
        // walk.
        for (int i = 0; i < 3000 && State(pet) != DragonState.WanderWalk; i++) Engine.Step();
        Engine.Run(2);
        var at = pet.transform.position;
        var tap = pet.transform.GetChild(0).GetComponent<LittleDragonTap>();

        // The tap sets dragonTap to 1 and picks walkEmotion 1 or 2; the pet stays put through 3.9
        // s and dragonTap is back to 0 by 5 s, so the second tap at 2 s does not restart the
        // emotion.
        tap.OnPress(at);
        Assert.Equal(1, pet.dragonAnimator.GetInteger("dragonTap"));
        Assert.InRange(pet.dragonAnimator.GetInteger("walkEmotion"), 1, 2);
        Engine.Run(2);
        tap.OnPress(at); // ignored while the emotion plays
        Engine.Run(1.9f);
        Assert.Equal(at, pet.transform.position);
        Engine.Run(1.1f);
        Assert.Equal(0, pet.dragonAnimator.GetInteger("dragonTap"));
    }

    [Fact]
    public void InTheTutorialThePetWaitsUntilToldToChaseAndTellsTheTutorial()
    {
        // With returning set to false the scene runs the tutorial; the pet ignores the tutorial
        // flock's sheep for 20 s, and once told to chase it gets within 3 of it and the tutorial
        // records DragonCameUpOnMiners.
        var scene = World.Start(returning: false);
        var pet = Pet(scene);
        var sheep = AddSheep(scene.factory.tutorialFlockingController, new Vector3(12, 0, 8));
        Engine.Run(20);
        Assert.DoesNotContain("DragonCameUpOnMiners", scene.game.tutorialController.steps);
        Assert.True(Gap(pet, sheep.body) > 10);

        scene.cave.StartChasingMinerInTutorial();
        Engine.Run(15);
        Assert.Contains("DragonCameUpOnMiners", scene.game.tutorialController.steps);
        Assert.True(Gap(pet, sheep.body) < 3);
    }
}
