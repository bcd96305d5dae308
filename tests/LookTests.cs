/*
 * Checks looking, zoom, focus, clothing and remote smoothing on a player made by Play.Spawn, which
 * hosts a game, presses Space and waits sixty frames. Mouse moves, held keys and frame waits go
 * through Play.Run. Results are read from transforms, the Cinemachine lens, the post-processing
 * depth of field, and a remote copy that reads the owner's serialized PhotonStream.
 */
using System.Linq;
using Cinemachine;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Xunit;

public class LookTests
{
    [Fact]
    public void MouseTurnsThePlayerSmoothlyAndTiltsTheNeckWithinItsLimits()
    {
        GameObject player = Play.Spawn();
        Transform neck = player.GetComponent<playerMovement>().neckObj.transform;
        Play.Run("mouse 5 2", "wait 2");
        // After two frames the heading has only begun to follow the mouse, so the turn is eased
        // rather than applied at once.
        Assert.InRange(player.transform.eulerAngles.y, 1, 20);
        Play.Run("wait 30");
        // Thirty frames later a horizontal input of 5 settles at 75 degrees, and a vertical input
        // of 2 puts the neck at 330, that is minus 30.
        Assert.Equal(75, player.transform.eulerAngles.y, 1);
        Assert.Equal(330, neck.localRotation.eulerAngles.x, 1);
        Play.Run("mouse 0 10", "wait 30");
        // A vertical input of 10 stops at 300, minus 60, so the tilt is held at that bound.
        Assert.Equal(300, neck.localRotation.eulerAngles.x, 1);
    }

    [Fact]
    public void AimingNarrowsTheActiveCamerasViewAndReleasingWidensIt()
    {
        GameObject player = Play.Spawn();
        CinemachineVirtualCamera view = player.GetComponentInChildren<fovZoom>().cam;
        Play.Run("hold Mouse1", "wait 30");
        Assert.Equal(40, view.m_Lens.FieldOfView);
        // One more frame with the button still held keeps 40, so the zoom does not drift once
        // reached.
        Play.Run("wait");
        Assert.Equal(40, view.m_Lens.FieldOfView);
        Play.Run("release Mouse1", "wait 30");
        Assert.Equal(60, view.m_Lens.FieldOfView);
    }

    [Fact]
    public void FocusFollowsWhatTheCameraSeesAndTheEyesLookThere()
    {
        GameObject player = Play.Spawn();
        DepthOfField depth = (DepthOfField)Object.FindObjectOfType<PostProcessVolume>().profile.settings.Single();
        Assert.Equal(19.5f, depth.focusDistance.value, 2);
        Play.Run("mouse 0 -3", "wait 30");
        // The expected distance is 1.6 divided by sin 45 degrees, about 2.263, compared to two
        // decimals; the start value is 19.5.
        Assert.Equal(1.6f / System.MathF.Sin(System.MathF.PI / 4), depth.focusDistance.value, 2);
        Transform eye = player.GetComponentInChildren<playerEyeball>().transform;
        Assert.InRange(Vector3.Angle(eye.forward, player.GetComponentInChildren<playerFocus>().obj - eye.position), 0, 2);
    }

    [Fact]
    public void SpawnSendsTheClothingAndEachPartHangsAtItsAnchor()
    {
        GameObject player = Play.Spawn();
        clothingAnchr[] anchors = player.GetComponentsInChildren<clothingAnchr>();
        Assert.Equal(6, anchors.Length);
        foreach (clothingAnchr anchor in anchors)
        {
            clothingPart part = anchor.GetComponentsInChildren<clothingPart>().Single();
            Assert.Equal(anchor.anchor, part.anchor);
            Assert.Equal(anchor.transform.position, part.transform.position);
        }
    }

    [Fact]
    public void RemoteCopyEasesTowardTheNeckAndModelRotationsTheOwnerWrites()
    {
        GameObject owner = Play.Spawn();
        Play.Run("mouse 0 2", "hold D", "wait 60");
        GameObject remote = Object.Instantiate(PhotonNetwork.Prefabs["Player"]);
        remote.GetComponent<PhotonView>().OwnerActorNr = 2;
        // The owner writes into a writing stream and the remote copy, owned by actor 2, reads
        // those bytes back.
        PhotonStream written = new PhotonStream(true, null);
        owner.GetComponent<PhotonView>().Serialize(written);
        remote.GetComponent<PhotonView>().Serialize(new PhotonStream(false, written.ToArray()));
        float Gap(System.Func<GameObject, Transform> part) => Vector3.Angle(part(remote).forward, part(owner).forward);
        Play.Run("wait");
        // The starting gaps are 30 degrees for the neck and 90 for the model, and the first frame
        // closes one sixth of each, leaving 25 and 75.
        Assert.Equal(30 * 5 / 6f, Gap(g => g.GetComponent<playerMovement>().neckObj.transform), 0);
        Assert.Equal(90 * 5 / 6f, Gap(g => g.GetComponentInChildren<syncRotation>().transform), 0);
        Play.Run("wait 30");
        Assert.InRange(Gap(g => g.GetComponent<playerMovement>().neckObj.transform), 0, 1);
        Assert.InRange(Gap(g => g.GetComponentInChildren<syncRotation>().transform), 0, 1);
    }
}
