/*
 * Exercises shooting, reloading, melee, projectiles, explosions, damage and dropping or picking up
 * weapons. Most tests spawn a player with Play.Spawn and act through keys and mouse buttons, then
 * check ammunition, weapon ids, and the health of the player or of the scene's target, which
 * starts at 1000. Remote objects are imitated by setting a view's owner to actor 2.
 */
using System.Linq;
using Photon.Pun;
using TMPro;
using UnityEngine;
using Xunit;

public class WeaponTests
{
    static entityHealth Target() => Play.Find("target").GetComponent<entityHealth>();

    [Fact]
    public void HoldingFireShootsFromTheFirePointAtWhatTheCameraSeesWithRecoil()
    {
        playerWeapon weapon = Play.Spawn().GetComponent<playerWeapon>();
        Play.Run("press Mouse0", "wait");
        Transform bullet = Object.FindObjectOfType<weaponProjectile>().transform;
        // Assert.Equal with precision 1 rounds to one decimal, so the bullet must start within
        // about 0.05 of the fire point.
        Assert.Equal(0, Vector3.Distance(Object.FindObjectOfType<firePoint>().transform.position, bullet.position), 1);
        Transform camera = Camera.main.transform;
        // The aim point comes from a ray cast one unit ahead of the camera; the bullet must face
        // it to within rounding of a whole degree.
        Physics.Raycast(camera.position + camera.forward, camera.forward, out RaycastHit aim);
        Assert.Equal(0, Vector3.Angle(bullet.forward, aim.point - bullet.position), 0);
        // Recoil moves both the body's rotationX and the neck's rotationY away from 0.
        Assert.NotEqual(0, weapon.GetComponent<smoothMouseLook>().rotationX);
        Assert.NotEqual(0, weapon.neck.GetComponent<smoothMouseLook>().rotationY);
        Play.Run("hold Mouse0", "wait 59");
        // Holding fire for 60 frames in all leaves 5 of the full clip of 10.
        Assert.Equal(5, weapon.currentAmmo);
        // Every object left named New Game Object must carry WaitTillDestory.
        Assert.DoesNotContain(Engine.SceneObjects, g => g.name == "New Game Object" && !g.GetComponent<WaitTillDestory>());
    }

    [Fact]
    public void EmptyClipReloadsOnFireAndRKeyReloadsOnlyWhenAllowed()
    {
        playerWeapon weapon = Play.Spawn().GetComponent<playerWeapon>();
        weapon.currentAmmo = 0;
        Play.Run("hold Mouse0", "wait 30", "release Mouse0");
        // With an empty clip, holding fire creates no projectile.
        Assert.Empty(Object.FindObjectsOfType<weaponProjectile>());
        Play.Run("wait 40");
        // 70 frames after the first trigger pull the clip is full again at 10.
        Assert.Equal(10, weapon.currentAmmo);

        weapon.currentAmmo = 5;
        Play.Run("hold Mouse1", "press R", "wait 70", "release Mouse1");
        // R while aiming does not reload, so the clip stays at 5.
        Assert.Equal(5, weapon.currentAmmo);
        Play.Run("press Mouse0", "wait", "press R", "wait 70");
        // One shot takes the clip to 4, and an R pressed one frame after that shot leaves it
        // there.
        Assert.Equal(4, weapon.currentAmmo);
        Play.Run("press R", "wait 70");
        // A later R press refills the clip to 10.
        Assert.Equal(10, weapon.currentAmmo);
    }

    [Fact]
    public void MeleeSwingHurtsWhatIsWithinThreeUnitsAfterItsDelay()
    {
        playerWeapon weapon = Play.Spawn().GetComponent<playerWeapon>();
        // The third entry in temps is equipped for the melee checks.
        weapon.PickupWeapon(weapon.temps[2].equipable);
        Play.Run("hold W", "wait 200", "release W", "press Mouse0", "wait 10");
        Assert.Equal(1000, Target().currentHealth);
        Play.Run("wait 10");
        // After 200 frames of walking toward the target, the swing leaves health at 1000 after 10
        // frames and 975 after 20, a 25-point hit that lands between them.
        Assert.Equal(975, Target().currentHealth);
    }

    [Fact]
    public void ProjectilePlaysItsSoundHurtsWhatItHitsExplodesAndIsRemoved()
    {
        Play.HostGame();
        PhotonNetwork.Instantiate("Bullet", new Vector3(0, 1, 5), Quaternion.identity);
        string[] heard = Play.Sounds(30);
        Assert.Contains("shot", heard);
        Assert.Contains("boom", heard);
        Assert.Empty(Object.FindObjectsOfType<weaponProjectile>());
        // The expected range 930 to 940 is 1000 less 20 and less 40 to 50.
        Assert.InRange(Target().currentHealth, 1000 - 20 - 50, 1000 - 20 - 40);
    }

    [Fact]
    public void ExplosionHurtsFullyAtTheCentreLessFurtherOutAndNotPastItsRange()
    {
        entityHealth player = Play.Spawn().GetComponent<entityHealth>();
        PhotonNetwork.Instantiate("Explosion", player.transform.position + new Vector3(0, 0, 4), Quaternion.identity);
        Play.Run("wait");
        // Four units away, the player goes from 100 to 75 and the target is untouched.
        Assert.Equal((75f, 1000f), (player.currentHealth, Target().currentHealth));
        PhotonNetwork.Instantiate("Explosion", Target().transform.position, Quaternion.identity);
        Play.Run("wait");
        // At the target's centre the explosion takes 50.
        Assert.Equal(950, Target().currentHealth);
    }

    [Fact]
    public void DamageShowsARoundedMarkerAndDeathDropsTheWeaponAndAllowsASpawn()
    {
        GameObject player = Play.Spawn();
        player.GetComponent<PhotonView>().RPC("TakeDamage", RpcTarget.AllBufferedViaServer, 30.4f, Vector3.zero);
        // 30.4 damage leaves 69.6 of 100, and the marker rounds it to 30.
        Assert.Equal(69.6f, player.GetComponent<entityHealth>().currentHealth, 3);
        Assert.Equal("30", Object.FindObjectOfType<TextMeshPro>().text);
        player.GetComponent<PhotonView>().RPC("TakeDamage", RpcTarget.AllBufferedViaServer, 70f, Vector3.zero);
        Play.Run("wait 2");
        Assert.False(player);
        // The dropped item carries id 1, and Space then spawns exactly one new player.
        Assert.Equal(1, Object.FindObjectOfType<droppedItem>().currentId);
        Play.Run("press Space", "wait");
        Assert.Single(Object.FindObjectsOfType<playerMovement>());

        GameObject remote = Object.Instantiate(PhotonNetwork.Prefabs["Player"]);
        remote.GetComponent<PhotonView>().OwnerActorNr = 2;
        remote.GetComponent<entityHealth>().currentHealth = 0;
        // A remote copy at 0 health must raise no exception and must not be destroyed here.
        Assert.DoesNotContain("Exception", Play.Run("wait 2"));
        Assert.True(remote);
    }

    [Fact]
    public void GDropsTheHeldWeaponAndEPicksItUpWhenLookedAtNearby()
    {
        playerWeapon weapon = Play.Spawn().GetComponent<playerWeapon>();
        Play.Run("press G", "wait 2");
        droppedItem item = Object.FindObjectOfType<droppedItem>();
        // Only the gun model shows on the dropped item, and the player holds weapon 0.
        Assert.Equal(new[] { "gun" }, item.models.Where(m => m.activeSelf).Select(m => m.name));
        Assert.Equal(0, weapon.currentWeapon);
        Play.Run("press E", "wait");
        Assert.True(item);
        // E does nothing until the view is tilted toward the item; then the item is taken and
        // weapon 1 is held.
        Play.Run("mouse 0 -5", "wait 30", "press E", "wait");
        Assert.False(item);
        Assert.Equal(1, weapon.currentWeapon);

        Play.Run("press G", "wait 2");
        item = Object.FindObjectOfType<droppedItem>();
        item.GetComponent<PhotonView>().OwnerActorNr = 2;
        Play.Run("press E", "wait");
        // An item owned by actor 2 is not picked up, so both weapon ids stay as they were.
        Assert.Equal((1, 0), (weapon.currentWeapon, item.currentId));
    }
}
