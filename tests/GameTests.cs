/*
 * Tests drive the game through Program, which boots it and takes text commands such as "wait" and
 * "enter", then assert on the screen text returned after each command. Play gives a fresh boot
 * that ends inside the first field scene, and later tests build on it. Between commands, tests
 * write CommonData.Instance fields directly to check how the HUD, result and reset react.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	// From boot to the first second of a game.
	internal static string Play()
	{
		Program.Start();
		Program.Do("wait 1");
		Program.Do("enter");
		return Program.Do("wait 5");
	}

	[Fact]
	public void BootShowsTheTitle()
	{
		Program.Start();
		var s = Program.Screen();
		Assert.StartsWith("scenes: Boot, UI, Title\nfade: 0\nPressEnter: Press Enter\nbgm: title (playing)\n", s);
		Assert.DoesNotContain("RemainTime", s);
		Assert.DoesNotContain("ResultText", s);
	}

	[Fact]
	public void EnterAfterTheFirstSecondBeginsTheGame()
	{
		Program.Start();
		// Enter at time zero makes no sound, since the screen after wait 2 still has an empty se
		// line.
		Program.Do("enter");
		Assert.Contains("se: \n", Program.Do("wait 2"));
		// Set before the game starts, so the HasGifts 0 seen later shows a new game resets it.
		CommonData.Instance.hasGifts = 2;
		Assert.Contains("se: decide\n", Program.Do("enter"));
		// The fade runs from 0 to 1 over three seconds, so it reads 0.5 halfway.
		Assert.Contains("fade: 0.5\n", Program.Do("wait 1.5"));
		Assert.Contains("fade: 1\nPressEnter", Program.Do("wait 1.5"));
		// 4.1 seconds after Enter the field scene has loaded with a full 05:00 timer.
		var s = Program.Do("wait 1.1");
		Assert.StartsWith("scenes: Boot, UI, Town1\n", s);
		Assert.Contains("RemainTime: 05:00\nHasGifts: 0\nGivenGifts: 0\nbgm: field (playing)\n", s);
	}

	[Fact]
	public void HudCountsDownAndShowsTheGifts()
	{
		Assert.Contains("RemainTime: 05:00\n", Play());
		CommonData.Instance.hasGifts = 2;
		CommonData.Instance.givenGifts = 1;
		// One second later the timer drops to 04:59, and the HUD shows the values written straight
		// into CommonData.
		Assert.Contains("RemainTime: 04:59\nHasGifts: 2\nGivenGifts: 1\n", Program.Do("wait 1"));
	}

	[Fact]
	public void GameOverShowsTheResultAndEnterGoesBackToTheTitle()
	{
		Play();
		CommonData.Instance.givenGifts = 2;
		// Waiting 300 seconds uses up the five minutes.
		var s = Program.Do("wait 300");
		Assert.StartsWith("scenes: Boot, UI, Town1\nfade: 0.3", s);
		Assert.Contains("RemainTime: 00:00\n", s);
		s = Program.Do("wait 4");
		// Four seconds later Town1 has unloaded and the result gives the delivered count.
		Assert.StartsWith("scenes: Boot, UI\n", s);
		Assert.Contains("RemainTime: 00:00\nHasGifts: 0\nGivenGifts: 2\nResultText: Delivered: 2\n", s);
		Assert.Contains("fade: 0\n", Program.Do("wait 3"));
		Assert.True(CommonData.Instance.remainTime < 0);

		// A second Enter during the fade is ignored.
		Program.Do("enter");
		Program.Do("wait 3");
		Program.Do("enter");
		s = Program.Do("wait 6");
		Assert.StartsWith("scenes: Boot, UI, Title\nfade: 0\nPressEnter: Press Enter\n", s);
		Assert.DoesNotContain("Result", s);
		// The second game's field loads as soon as the first one's did.
		Program.Do("enter");
		s = Program.Do("wait 4.1");
		Assert.StartsWith("scenes: Boot, UI, Town1\n", s);
		Assert.Contains("RemainTime: 05:00\nHasGifts: 0\nGivenGifts: 0\n", s);
	}

	[Fact]
	public void BgmPlaysByNameAndSoundEffectsOnce()
	{
		Program.Start();
		var source = GameObject.Find("BgmManager").GetComponent<AudioSource>();
		// An unknown name leaves the title clip in place.
		BgmManager.Instance.Play("Nope");
		Assert.Equal("title", source.clip.name);
		BgmManager.Instance.Stop();
		Assert.False(source.isPlaying);
		BgmManager.Instance.Play("Field");
		Assert.Equal("field", source.clip.name);
		Assert.True(source.isPlaying);
		// Only a restart would play it again.
		source.isPlaying = false;
		BgmManager.Instance.Play("Field");
		Assert.False(source.isPlaying);

		var clip = new AudioClip();
		SoundManager.Instance.Play(clip);
		// The clip is handed to the sound source as a one-shot.
		Assert.Same(clip, GameObject.Find("SoundManager").GetComponent<AudioSource>().oneShot);
	}

	[Fact]
	public void GiftKeysAreKnownOnlyFromTheBootSceneAndResetByANewGame()
	{
		Program.Start();
		var data = CommonData.Instance;
		// Picking up an unknown key adds nothing.
		data.PickUpGift("Nope");
		Assert.False(data.GiftExists("Nope"));
		Assert.True(data.GiftExists("Town1_2"));
		data.PickUpGift("Town1_2");
		Assert.False(data.GiftExists("Town1_2"));
		// A new game restores keys that were picked up.
		data.InitGameData();
		Assert.True(data.GiftExists("Town1_2"));
	}
}
