/*
 * Starts a world, runs the engine for 35 and checks that the cart, the train's engine and the
 * first pet in the cave's dragon container have each moved from where they stood just after start.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameSetsTheCartTheTrainAndThePetGoing()
    {
        var scene = World.Start();
        var cartStart = scene.cart.cart.position;
        var engineStart = scene.train.engine.transform.position;
        var pet = scene.cave.dragonContainer.GetChild(0);
        var petStart = pet.position;

        Engine.Run(35);

        Assert.NotEqual(cartStart, scene.cart.cart.position);
        Assert.NotEqual(engineStart, scene.train.engine.transform.position);
        Assert.NotEqual(petStart, pet.position);
    }
}
