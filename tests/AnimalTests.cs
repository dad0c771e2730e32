/*
 * Runs a wandering animal at speed 2 for one second of frames and checks it has walked about two
 * units, is still short of its destination and ends at height 0.
 */
using UnityEngine;
using Xunit;
using static Example;

public class AnimalTests : SceneTest
{
    [Fact]
    public void TheWanderingAnimalWalksTowardItsDestinationOnTheGround()
    {
        GameObject animal = Make("Vaca", new Vector3(0, 0.3f, 0));
        var wander = Add<MovimientoAleatorio>(animal, "velocidad", 2f, "capaTerreno", (LayerMask)LayerMask.GetMask("Terreno"));
        animal.SetActive(true);

        Frames(60);

        Vector3 p = animal.transform.position;
        Assert.InRange(new Vector2(p.x, p.z).magnitude, 1.8f, 2.05f);
        Assert.True(Vector3.Distance(p, Get<Vector3>(wander, "destino")) > 0.5f);
        Assert.Equal(0, p.y, 3);
    }
}
