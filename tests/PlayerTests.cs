/*
 * Covers the spawned player's body: spawning with Space, walking and sprinting speeds, jumping and
 * landing sounds, footsteps on each surface, the winter trigger, the model's facing and a crate
 * sound. Movement is given as held keys for a number of frames, and distances, animator flags and
 * newly started clips are read back. Play.Sounds returns the clips that start during the frames it
 * runs, so sound checks say which clips start in that window and which do not.
 */
using System.Linq;
using Photon.Pun;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void SpaceSpawnsOnePlayerAboveASpawnPointForThisClient()
    {
        Play.HostGame();
        Play.Run("press Space", "wait");
        playerMovement player = Object.FindObjectOfType<playerMovement>();
        // The player appears at one of two spawn points, (-5, 1, 0) or (5, 1, 0), and its client
        // field points at the spawner.
        Assert.Contains(player.transform.position, new[] { new Vector3(-5, 1, 0), new Vector3(5, 1, 0) });
        Assert.Same(Object.FindObjectOfType<spawnPlayer>().gameObject, player.client);
        Play.Run("press Space", "wait");
        // A second Space press does not add a second player.
        Assert.Single(Object.FindObjectsOfType<playerMovement>());
    }

    [Fact]
    public void KeysWalkStrafeAndSprintButNotWhileAiming()
    {
        Transform player = Play.Spawn().transform;
        Assert.InRange(player.position.y, 0, 0.01f);
        Vector3 start = player.position;
        Play.Run("hold W", "wait 30");
        // Walking covers 3 units in 30 frames; adding shift brings the total to 8, so sprinting
        // covers 5 in the same time.
        Assert.Equal(3, player.position.z - start.z, 1);
        Play.Run("hold LeftShift", "wait 30");
        Assert.Equal(8, player.position.z - start.z, 1);
        Assert.True(player.GetComponent<Animator>().GetBool("running"));
        Play.Run("hold Mouse1", "wait 30");
        // Aiming while shift is held adds only 3 more, back to walking pace, and the moving flag
        // is off.
        Assert.Equal(11, player.position.z - start.z, 1);
        Assert.False(player.GetComponent<Animator>().GetBool("moving"));
        start = player.position;
        Play.Run("release LeftShift", "release Mouse1", "hold D", "wait 30");
        // With W still held, D adds at least 1 unit sideways but no more than the forward gain
        // over the same 30 frames.
        Assert.InRange(player.position.x - start.x, 1, player.position.z - start.z);
    }

    [Fact]
    public void JumpsFromFlatGroundOnceWithItsSoundsButNotFromTheRamp()
    {
        GameObject player = Play.Spawn();
        Play.Run("press Space");
        // Only the jump clip starts in the 20 frames after Space, and the player is between 1.3
        // and 2 units up.
        Assert.Equal(new[] { "jump" }, Play.Sounds(20));
        Assert.InRange(player.transform.position.y, 1.3f, 2);
        Assert.True(player.GetComponent<Animator>().GetBool("airborne"));
        string[] after = Play.Sounds(40);
        // Landing plays land grass once in the next 40 frames, and no second jump starts.
        Assert.Single(after, "land grass");
        Assert.DoesNotContain("jump", after);
        Assert.False(player.GetComponent<Animator>().GetBool("airborne"));

        // Dropped above the ramp at (-20, 4, 0), the player settles between 2 and 3 units up.
        player.transform.position = new Vector3(-20, 4, 0);
        Play.Run("wait 30");
        float onRamp = player.transform.position.y;
        Assert.InRange(onRamp, 2, 3);
        Play.Run("press Space", "wait 10");
        // Space on the ramp leaves the height unchanged to two decimals.
        Assert.Equal(onRamp, player.transform.position.y, 2);
    }

    [Fact]
    public void OnlyTheOwnersCopyMovesAndShowsItsCamera()
    {
        Play.Spawn();
        GameObject remote = Object.Instantiate(PhotonNetwork.Prefabs["Player"], new Vector3(0, 5, 0), Quaternion.identity);
        remote.GetComponent<PhotonView>().OwnerActorNr = 2;
        Play.Run("hold W", "wait 10");
        Assert.Equal(new Vector3(0, 5, 0), remote.transform.position);
        // Assert.False on a component uses Unity's null check, so the remote copy's
        // disableIfNotMine must be absent or destroyed, and only one camera remains.
        Assert.False(remote.GetComponentInChildren<disableIfNotMine>(), "hidden");
        Assert.Single(Object.FindObjectsOfType<Camera>());
    }

    [Fact]
    public void FootstepsPlayTheSurfacesClipAndPutTheEffectUnderTheFeet()
    {
        GameObject player = Play.Spawn();
        Play.Run("hold W");
        Assert.Contains(Play.Sounds(25), c => c.StartsWith("grass step"));
        // The newest MoveFX copy sits at the player's x and faces straight down.
        Transform effect = Object.FindObjectsOfType<Transform>().Last(t => t.name == "MoveFX(Clone)");
        Assert.Equal(player.transform.position.x, effect.position.x);
        Assert.Equal(Vector3.down, effect.forward);
        Assert.Contains(Play.Sounds(50), c => c.StartsWith("wood step"));
        player.GetComponent<footstepCycle>().isFrankie = true;
        // With isFrankie set, footsteps play the thong clip.
        Assert.Contains("thong", Play.Sounds(25));
        Play.Run("release W", "hold S", "wait 24", "release S");
        player.transform.position += 1.5f * Vector3.up;
        // Backing up 24 frames and lifting the player 1.5 units gives a fall whose landing plays
        // land wood.
        Assert.Contains("land wood", Play.Sounds(30));
    }

    [Fact]
    public void WalkingIntoTheWinterTriggerShowsTheWinterGearAndOutHidesIt()
    {
        GameObject player = Play.Spawn();
        GameObject gear = player.GetComponent<biomeDetector>().winterob;
        // 140 frames forward reaches the winter trigger; 60 frames back leaves it.
        Play.Run("hold W", "wait 140");
        Assert.True(gear.activeSelf);
        Play.Run("release W", "hold S", "wait 60");
        Assert.False(gear.activeSelf);
    }

    [Fact]
    public void ModelTurnsSmoothlyTowardTheMovementAndBackToTheHeadingAtRest()
    {
        Transform model = Play.Spawn().GetComponentInChildren<faceVelocity>().transform;
        Play.Run("hold D", "wait 5");
        Assert.InRange(model.eulerAngles.y, 5, 60);
        Play.Run("wait 60");
        // Moving right turns the model to 90 degrees within 65 frames; at rest it returns to face
        // forward.
        Assert.Equal(90, model.eulerAngles.y, 0);
        Play.Run("release D", "wait 60");
        Assert.Equal(0, Vector3.Angle(model.forward, Vector3.forward), 0);
    }

    [Fact]
    public void SomethingHittingTheCratePlaysItsSound()
    {
        Play.HostGame();
        GameObject rock = new GameObject("rock") { transform = { position = new Vector3(10, 3, -10) } };
        rock.AddComponent<Rigidbody>();
        // The rock at (10, 3, -10) falls under its Rigidbody, and a thud must start within 60
        // frames.
        Assert.Contains("thud", Play.Sounds(60));
    }
}
