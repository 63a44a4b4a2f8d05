/*
 * Checks the animated parts of the started scene by stepping the engine and reading transforms,
 * colours, animator parameters and meshes. Each test boots its own scene with World.Start, and
 * times are simulated seconds. Range samples a value after each frame, counted as 0.02 s, to find
 * the extremes of looping motions such as swings, bobs and pulses.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// Reads the animator ID of each kennel pet in kennelPets order; in these tests 0 marks a pet
    /// that is not idling and 1 to 3 the idle pick.
    /// </summary>
    static int[] Ids(Scene scene) => scene.kennelPets.Select(p => p.anim.GetInteger("ID")).ToArray();

    /// <summary>Runs the engine, returning the least and greatest values read after each frame.</summary>
    static (float min, float max) Range(float seconds, Func<float> read)
    {
        // read is called twice per frame, so it must have no side effects; 8.1 s gives about 405
        // steps.
        float min = float.MaxValue, max = float.MinValue;
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Engine.Step();
            min = Math.Min(min, read());
            max = Math.Max(max, read());
        }
        return (min, max);
    }

    [Fact]
    public void TheCarouselsIdleIdsFollowTheSnappedItem()
    {
        var scene = World.Start();
        Engine.Run(1.1f);
        Assert.InRange(Ids(scene)[0], 1, 3);
        Assert.Equal(new[] { 0, 0 }, Ids(scene)[1..]);

        // After 1.1 s only the first pet idles; a swipe of -200 snaps the content to x = -300, and
        // the idle pick moves to the second pet while the first drops to 0.
        scene.carousel.OnSwipe(-200);
        Engine.Run(1.1f);

        Assert.Equal(-300, scene.carousel.content.localPosition.x, 1);
        Assert.Equal(0, Ids(scene)[0]);
        Assert.InRange(Ids(scene)[1], 1, 3);
    }

    [Fact]
    public void APurchaseHoldsTheNextIdlePickThreeSeconds()
    {
        var scene = World.Start();
        var pet = scene.kennelPets[0];
        // The purchase flag holds for 3 s: it is still set at 2.9 s, cleared by 3.1 s, and then an
        // idle ID from 1 to 3 is picked.
        pet.DragonPurchased();

        Engine.Run(2.9f);
        Assert.True(pet.anim.GetBool("dragonPurchased"));
        Engine.Run(0.2f);
        Assert.False(pet.anim.GetBool("dragonPurchased"));
        Assert.InRange(pet.anim.GetInteger("ID"), 1, 3);
    }

    [Fact]
    public void APingPongSwingReachesBothEnds()
    {
        var scene = World.Start();

        // DeltaAngle maps the stored angle into -180..180, so a swing down to 340° reads as -20;
        // both ends are compared to one decimal over 8.1 s.
        var (low, high) = Range(8.1f, () => Mathf.DeltaAngle(0, scene.windmill.transform.localEulerAngles.z));
        Assert.Equal((-20, 20), ((float)Math.Round(low, 1), (float)Math.Round(high, 1)));
        (low, high) = Range(8.1f, () => scene.cloud.transform.localPosition.x);
        // The cloud's x is checked the same way over the next 8.1 s and must reach -5 and 5.
        Assert.Equal((-5, 5), ((float)Math.Round(low, 1), (float)Math.Round(high, 1)));
    }

    [Fact]
    public void TheLoadingCartEndsAtItsPlaceAndScaleAndReplaysAfterAReset()
    {
        var scene = World.Start();
        var cart = scene.loading.cart;
        // One second after start the cart rests at (-24, -150, 0) at scale 1.
        Engine.Run(1);
        Assert.Equal((new Vector3(-24, -150, 0), Vector3.one), (cart.localPosition, cart.localScale));

        // At 0.9 s after ResetAndPlay the cart is at (10, 42, 0), scale 0.15 and tilted -21°, and
        // one second later it is back at the end pose with no tilt.
        scene.loading.ResetAndPlay();
        Engine.Run(0.9f);
        Assert.Equal((new Vector3(10, 42, 0), new Vector3(0.15f, 0.15f, 0.15f)), (cart.localPosition, cart.localScale));
        Assert.Equal(-21, Mathf.DeltaAngle(0, cart.localEulerAngles.z), 1);

        Engine.Run(1);
        Assert.Equal((new Vector3(-24, -150, 0), Vector3.one), (cart.localPosition, cart.localScale));
        Assert.Equal(0, Mathf.DeltaAngle(0, cart.localEulerAngles.z), 1);
    }

    [Fact]
    public void TheScrollButtonBobsPulsesAndStopsOnAPress()
    {
        var scene = World.Start();
        var button = scene.scrollButton.transform;
        var ring = button.GetChild(0).GetComponent<Image>();

        // There is no bob in the first 3.9 s (the scale peaks at 1); within the next second it
        // grows to between 1.15 and 1.2.
        Assert.Equal(1, Range(3.9f, () => button.localScale.x).max);
        Assert.InRange(Range(1, () => button.localScale.x).max, 1.15f, 1.2f);
        Engine.Run(5.5f);
        // 5.5 s later the ring is mid pulse, with scale between 0.3 and 1.8 and alpha between 0.1
        // and 0.9.
        Assert.InRange(ring.transform.localScale.x, 0.3f, 1.8f);
        Assert.InRange(ring.color.a, 0.1f, 0.9f);

        // A press at once returns the button to scale one and the ring to zero, and neither
        // animates over the next 2 s.
        scene.scrollButton.OnPointerDown(new PointerEventData(EventSystem.current));

        Assert.Equal((Vector3.one, Vector3.zero), (button.localScale, ring.transform.localScale));
        Assert.Equal(1, Range(2, () => button.localScale.x).max);
        Assert.Equal(0, ring.transform.localScale.x);
    }

    [Fact]
    public void AnAnimatorIntegerIsSetOnEnteringAndOnLeavingAState()
    {
        var egg = World.Start().eggAnimator;

        // Play takes effect without a frame step: Hatch sets dragonState to 4, and playing Idle
        // afterwards gives 0.
        egg.Play("Hatch");
        Assert.Equal(4, egg.GetInteger("dragonState"));
        egg.Play("Idle");
        Assert.Equal(0, egg.GetInteger("dragonState"));
    }

    [Fact]
    public void TwoMergedCubesGiveOneMeshOfBothWithOffsetTriangles()
    {
        var rocks = World.Start().mergedRocks;
        // Scene.Cube has 8 vertices, so the second cube's triangle indices are shifted by 8; bone
        // indices 0 and 1 appear in that order, and the bones are the child transforms in
        // GetComponentsInChildren order.
        var cube = Scene.Cube();

        var merged = rocks.GetComponent<SkinnedMeshRenderer>();
        var children = rocks.GetComponentsInChildren(typeof(MeshFilter)).Select(f => f.transform).ToArray();
        Assert.Equal(cube.vertices.Concat(cube.vertices), merged.sharedMesh.vertices);
        Assert.Equal(cube.triangles.Concat(cube.triangles.Select(i => i + 8)), merged.sharedMesh.triangles);
        Assert.Equal(new[] { 0, 1 }, merged.sharedMesh.boneWeights.Select(w => w.boneIndex0).Distinct());
        Assert.Equal(children, merged.bones);
        // The children's own mesh renderers are switched off.
        Assert.All(children, c => Assert.False(c.GetComponent<MeshRenderer>().enabled));
    }

    [Fact]
    public void AMergingObjectWithAMeshOfItsOwnGivesItsMaterialToTheMergedRenderer()
    {
        World.Start();
        var rock = new GameObject("Rock");
        rock.AddComponent<MeshFilter>().mesh = Scene.Cube();
        var material = rock.AddComponent<MeshRenderer>().material = new Material { name = "Rock" };
        // The object has a mesh of its own and an empty meshFilters array; one Step lets the
        // merger run, and the merged renderer gets the same Material instance.
        rock.AddComponent<MeshMerger>().meshFilters = new MeshFilter[0];

        Engine.Step();

        Assert.Same(material, rock.GetComponent<SkinnedMeshRenderer>().material);
    }

    [Theory]
    [InlineData(420, 12)]
    [InlineData(0, 6)]
    public void TheDragThresholdScalesWithTheScreenDpiAndAnUnknownDpiGivesTheBase(float dpi, int threshold)
    {
        // Screen.dpi is set in the startup action; 420 dpi gives 12, twice the base of 6 that a
        // dpi of 0 gives.
        var scene = World.Start(() => Screen.dpi = dpi);

        Assert.Equal(threshold, scene.dragCorrector.GetComponent<EventSystem>().pixelDragThreshold);
    }
}
