/*
 * Two small checks: which menu tabs are active after start and after a ChangeTab click, and how
 * sound effects play once spawned. Both classes begin with Play.Start, so each test sees a freshly
 * started game.
 */
using System.Linq;
using Photon.Pun;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartShowsTabTwoAndChangeTabShowsOnlyTheChosenTab()
    {
        Play.Start();
        GameObject[] tabs = Object.FindObjectOfType<menuTabManager>().tabs;
        // Of the five tabs, only index 2 is active straight after start.
        Assert.Equal(new[] { false, false, true, false, false }, tabs.Select(t => t.activeSelf));
        // ChangeTab 1 turns tab 1 on and every other tab off, including the one shown before.
        Play.Run("click ChangeTab 1");
        Assert.Equal(new[] { false, true, false, false, false }, tabs.Select(t => t.activeSelf));
    }
}

public class SoundTests
{
    [Fact]
    public void OneShotSoundPlaysInThreeDAtTheCallersPlaceUntilItsClipEnds()
    {
        Play.Start();
        // Exactly one AudioSource may be playing after this, and it must be the dust clip placed
        // at (3, 0, 4).
        Object.Instantiate(Host.moveFX, new Vector3(3, 0, 4), Quaternion.identity);
        AudioSource sound = Object.FindObjectsOfType<AudioSource>().Single(a => a.isPlaying);
        Assert.Equal("dust", sound.clip.name);
        Assert.Equal(new Vector3(3, 0, 4), sound.transform.position);
        Assert.Equal(1f, sound.spatialBlend);
        Assert.InRange(sound.pitch, 0.75f, 1.25f);
        Play.Run("wait 29");
        Assert.True(sound);
        Play.Run("wait 2");
        // Alive after 29 frames and destroyed by 31, so the source is removed once its clip has
        // finished.
        Assert.False(sound);
    }

    [Fact]
    public void RandomPitchPlaysItsSourceAtAPitchNearOne()
    {
        Play.Start();
        AudioSource boom = Object.Instantiate(PhotonNetwork.Prefabs["Explosion"]).GetComponent<AudioSource>();
        // The explosion's sound does not start on the frame it is created, only after the next
        // frame.
        Assert.False(boom.isPlaying);
        Play.Run("wait");
        Assert.True(boom.isPlaying);
        Assert.InRange(boom.pitch, 0.9f, 1.1f);
    }
}
