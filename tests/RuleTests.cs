/*
 * Checks, through the Lay helpers, edge rules of the scene scripts: a marker's later find, random
 * reactions to taps, taps that miss or are blocked, and when the end credits show Skip. Fresh
 * resets the shared static state before each test.
 */
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;
using static Lay;

/// <summary>
/// The rules that the jobs rest on: finds after the first, taps that must not land, the credits'
/// Skip.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one.
    /// </summary>
    public RuleTests() => Fresh();

    [Fact]
    public void MonsterAR_LaterFindOnlyShowsTheMonster()
    {
        var ar = Marker("Ghost");
        See(ar, TrackableBehaviour.Status.DETECTED);
        Frames(8);
        ar.Monster_Animator.Play("Idle", 0, 0);
        See(ar, TrackableBehaviour.Status.NO_POSE);

        See(ar, TrackableBehaviour.Status.TRACKED);
        Assert.True(ar.MonsterObj.activeSelf);
        Assert.Equal("Idle", ar.Monster_Animator.State(0));
        // The one sound is the first find's; the TRACKED status adds no sound and leaves Get
        // hidden.
        Assert.Single(ar.SFX.played);
        Assert.False(ar.Get.activeSelf);
    }

    [Fact]
    public void MonsterInteract_ThreeClipsAlsoPlayOpenWithTheThirdClip()
    {
        var mi = Ghost(3);
        // Each of 100 taps starts from Idle, so all three states should appear.
        var seen = Enumerable.Range(0, 100).Select(_ =>
        {
            mi.Monster_Animator.Play("Idle", 0, 0);
            Tap(0);
            var state = mi.Monster_Animator.State(0);
            Assert.Same(mi.Audio[state == "Ani01" ? 0 : state == "Ani02" ? 1 : 2], mi.SFX.played.Last());
            return state;
        }).Distinct().OrderBy(s => s);
        Assert.Equal(new[] { "Ani01", "Ani02", "Open" }, seen);
    }

    [Fact]
    public void Tap_OnAnotherObjectOrBehindAColliderIsIgnored()
    {
        var mi = Ghost(2);
        Part("Other", 2);
        Tap(2);
        // Glass at z -1 lies between the camera at z -10 and the ghost at 0, so it takes the tap.
        Part("Glass", 0, z: -1);
        Tap(0);
        Assert.Equal("Idle", mi.Monster_Animator.State(0));
        Assert.Empty(mi.SFX.played);
    }

    [Fact]
    public void Video_EndCreditsOfferSkipOnlyFromTheirSecondPlay()
    {
        var video = PlayVideo("片尾");
        // Seven seconds stay under the 8 s VideoTime; two more pass it, and the video hides
        // itself.
        Frames(7, 1);
        Assert.False(video.Skip.activeSelf);
        Frames(2, 1);
        Assert.False(video.gameObject.activeSelf);

        video.gameObject.SetActive(true);
        Frames(1, 1);
        Assert.True(video.Skip.activeSelf);
    }
}
