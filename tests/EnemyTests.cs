/*
 * Runs the example's chasing enemies against its player frame by frame and judges them only by
 * outcomes: where they stand, where their navigation agent is headed, the animator's attack flag
 * and the player's life.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Example;

// The enemies stand on the z axis facing the player, who stands at the origin.
public class EnemyTests : SceneTest
{
    static GameObject Wolf(float z) => Enemy<EnemigoSeguimiento>("Lobo", new Vector3(0, 1, z));

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void APlayerInViewIsApproachedAndHitAfterEsperaAtaque(bool wandering)
    {
        Life life = Inventory().GetComponent<Life>();
        GameObject enemy = wandering ? Enemy<EnemigoSeguimiento2>("Jabali", new Vector3(0, 1, 6)) : Wolf(6);
        Frames(60);
        // One second of frames brings the enemy from z 6 to about 4.5, whether it only chases or
        // also wanders.
        Assert.InRange(enemy.transform.position.z, 4.4f, 4.6f);

        Frames(300);
        // Five more seconds take the player's life from its starting 100 down to 80.
        Assert.Equal(80, life.get_Life());
    }

    [Fact]
    public void APlayerWhoGetsBeyondTheReachDuringTheAttackIsNotHit()
    {
        GameObject player = Inventory().gameObject;
        var anim = Wolf(3).GetComponent<Animator>();
        // Steps one frame at a time, up to 300, so the player is moved the moment the attack
        // begins.
        for (int i = 0; i < 300 && !anim.GetBool("atacando"); i++) Frames(1);
        Assert.True(anim.GetBool("atacando"));
        player.transform.position = new Vector3(0, 1, -1);
        Frames(180);

        Assert.Equal(100, player.GetComponent<Life>().get_Life());
    }

    [Fact]
    public void APlayerBehindTheEnemyOrBeyondRadioVisionIsNotSeen()
    {
        Inventory();
        GameObject[] enemies = { Wolf(-3), Wolf(8.1f) };
        Frames(120);

        // With no target neither enemy moves, so both keep their exact starting z.
        Assert.All(enemies, enemy => Assert.Null(enemy.GetComponent<EnemigoSeguimiento>().objetivo));
        Assert.Equal(-3, enemies[0].transform.position.z);
        Assert.Equal(8.1f, enemies[1].transform.position.z);
    }

    [Fact]
    public void OnceThePlayerIsLostTheEnemyHeadsBackAfterEsperaRegreso()
    {
        GameObject player = Inventory().gameObject;
        GameObject wolf = Wolf(6);
        var agent = wolf.GetComponent<NavMeshAgent>();
        Frames(60);
        player.transform.position = new Vector3(0, 1, -30);
        Frames(90);
        // Ninety frames after the player leaves, the agent is not yet sent home; 150 frames after,
        // it is, so the wait ends between the two.
        Assert.NotEqual(6, agent.destination.z);

        Frames(60);
        Assert.Equal(6, agent.destination.z);
        Frames(300);
        // Five more seconds bring the wolf back exactly to its start.
        Assert.Equal(new Vector3(0, 1, 6), wolf.transform.position);
    }

    [Fact]
    public void WithNoTargetTheWanderingEnemyWalksToRandomPoints()
    {
        Inventory();
        GameObject boar = Enemy<EnemigoSeguimiento2>("Jabali", new Vector3(0, 1, 30));
        var agent = boar.GetComponent<NavMeshAgent>();
        // The boar starts 30 units from the player and has no target, so only wandering moves it.
        Frames(200);
        Vector3 first = agent.destination;
        Frames(200);

        Assert.NotEqual(first, agent.destination);
        Assert.NotEqual(new Vector3(0, 1, 30), first);
        Assert.NotEqual(new Vector3(0, 1, 30), boar.transform.position);
    }
}
