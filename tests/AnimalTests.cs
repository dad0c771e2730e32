using UnityEngine;
using Xunit;

public class AnimalTests : SceneTest
{
    [Fact]
    public void TheWanderingAnimalWalksTowardItsDestinationOnTheGround()
    {
        LayerMask.SetLayerName(8, "Terreno");
        GameObject ground = Make("Suelo", Vector3.zero);
        ground.layer = 8;
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        ground.SetActive(true);
        GameObject animal = Make("Vaca", new Vector3(0, 0.8f, 0));
        var wander = Add<MovimientoAleatorio>(animal, "velocidad", 2f, "capaTerreno", (LayerMask)LayerMask.GetMask("Terreno"));
        animal.SetActive(true);

        Frames(60);

        Vector3 p = animal.transform.position;
        Assert.InRange(new Vector2(p.x, p.z).magnitude, 1.8f, 2.05f);
        Assert.True(Vector3.Distance(p, Get<Vector3>(wander, "destino")) > 0.5f);
        Assert.Equal(0.5f, p.y, 3);
    }
}
