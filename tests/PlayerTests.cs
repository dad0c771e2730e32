/*
 * Checks the example's player and life through input and frames: walking and running, jumping with
 * its sounds, mouse look, damage, death and healing.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Example;

public class PlayerTests : SceneTest
{
    /// <summary>
    /// Holds forward for one second, with or without Shift, and returns the distance along z; the
    /// player must end at height 1.
    /// </summary>
    static float Walked(bool run)
    {
        Transform player = Inventory().transform;
        Input.SetKey(KeyCode.LeftShift, run);
        Input.SetAxis("Vertical", 1);
        Frames(60);
        Assert.Equal(1, player.position.y, 3);
        return player.position.z;
    }

    [Fact]
    public void HoldingVerticalWalksForwardOnTheGroundAndShiftRuns()
    {
        float walked = Walked(false);
        // A fresh scene puts the second run back at the start.
        NewScene();
        Assert.InRange(walked, 0.5f, 2);
        Assert.InRange(Walked(true), walked * 1.8f, walked * 2.2f);
    }

    [Fact]
    public void JumpLiftsThePlayerAndItLandsWithBothSounds()
    {
        GameObject player = Inventory().gameObject;
        var audio = player.GetComponent<AudioSource>();
        // Two frames let the player settle; sounds played then are dropped so only the jump's
        // count.
        Frames(2);
        audio.played.Clear();

        Press(KeyCode.Space);
        Frames(10);
        Assert.InRange(player.transform.position.y, 2, 3.1f);
        Assert.False(player.GetComponent<CharacterController>().isGrounded);
        Frames(60);

        Assert.Equal(1, player.transform.position.y, 3);
        Assert.Equal(new[] { "salto", "aterrizaje" }, audio.played.Select(c => c.name));
    }

    [Fact]
    public void MouseYPitchesTheCameraWithinLookXLimitAndMouseXTurnsTheBody()
    {
        Transform player = Inventory().transform;
        Input.SetAxis("Mouse Y", 10);
        Input.SetAxis("Mouse X", 3);
        // Mouse Y 10 a frame for 10 frames would pitch 100 degrees; the limit stops it at -45,
        // read as 315. Mouse X 3 a frame turns the body 30.
        Frames(10);

        Assert.Equal(315, player.GetChild(0).localEulerAngles.x, 2);
        Assert.Equal(30, player.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void DamageAndNegativeDamageLowerLifeAndAtZeroTheEnemyDies()
    {
        GameObject enemy = Enemy<EnemigoSeguimiento>("Lobo", new Vector3(0, 1, 12));
        var life = enemy.GetComponent<Life>();
        life.take_Damage(20);
        life.take_Damage(-20);
        // Starting at 50, both the 20 and the -20 subtract, leaving 10.
        Assert.Equal(10, life.get_Life());

        life.take_Damage(15);
        Frames(1);
        // The 15 would take it to -5, yet life reads 0.
        Assert.Equal(0, life.get_Life());
        Assert.True(enemy.GetComponent<Animator>().GetBool("die"));
        Assert.Null(enemy.GetComponent<EnemigoSeguimiento>());
        // The chase component is gone at once, but the object lasts until a second later.
        Assert.True(enemy);
        Frames(60);
        Assert.False(enemy);
    }

    [Fact]
    public void ThePlayersDeathShowsDieObjectAndStopsTime()
    {
        GameObject gameOver = Make("Game Over", Vector3.zero);
        Player(new AdvancedItem[10], null, gameOver).GetComponent<Life>().take_Damage(100);

        Assert.True(gameOver.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void HealIsCappedAtTheStartingLifeOnlyWithHasMaxLife()
    {
        Life capped = Inventory().GetComponent<Life>();
        GameObject enemy = Enemy<EnemigoSeguimiento>("Lobo", new Vector3(0, 1, 12));
        Life uncapped = enemy.GetComponent<Life>();
        capped.take_Damage(30);
        capped.heal(50);
        uncapped.heal(50);

        // The player goes 100 - 30 + 50 = 120, capped to 100; the enemy goes 50 + 50 = 100 with no
        // cap.
        Assert.Equal(100, capped.get_Life());
        Assert.Equal(100, uncapped.get_Life());
    }
}
