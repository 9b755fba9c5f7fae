/*
 * Drives the builders in Program through text commands and checks the printed screen and
 * CommonData: gift spawning and pickup, deliveries, scene-change zones, the hole's warp and time
 * cost, the ice switch, the camera and its effects, and that only the player's collider sets off
 * triggers. Times are host seconds of fixed 0.02-second frames, so "wait 1" is 50 frames. Most
 * tests begin from GameTests.Play and then read state straight from Host and CommonData.Instance.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class FieldTests
{
	/// <summary>
	/// The screens are dropped, for setup steps whose output is not checked.
	/// </summary>
	static void Do(params string[] commands)
	{
		foreach (var c in commands) Program.Do(c);
	}

	// Town1 entered again with a cap above its three gift points.
	static void Town1WithGifts()
	{
		GameTests.Play();
		CommonData.Instance.maxNewGifts = 9;
		// A fixed seed makes the stub's Random, and so the gifts generated, the same on every run.
		Random.InitState(4);
		Do("touch ToTown2", "wait 3", "touch ToTown1", "wait 3");
	}

	[Fact]
	public void GiftsAppearEachOnItsOwnPointUpToTheCap()
	{
		GameTests.Play();
		Program.Do("wait 15");
		Assert.Equal(2, CommonData.Instance.maxNewGifts);
		Town1WithGifts();
		var gifts = Host.Live<GiftItem>().ToArray();
		// Three distinct parents mean no two gifts share a point, and a zero local position puts
		// each gift exactly on its point.
		Assert.Equal(3, gifts.Select(g => g.transform.parent.gameObject.name).Distinct().Count());
		Assert.All(gifts, g => Assert.Equal(Vector3.zero, g.transform.localPosition));
	}

	[Fact]
	public void TouchingAGiftCarriesIt()
	{
		Town1WithGifts();
		CommonData.Instance.maxNewGifts = 1;
		// Touch takes the first active clone, and the first one is destroyed, so the second touch
		// reaches a different clone.
		var s = Program.Do("touch Gift(Clone)");
		Assert.Contains("HasGifts: 1\n", s);
		Assert.Contains("se: pickup\n", s);
		Assert.Equal(2, Host.Live<GiftItem>().Count());
		Program.Do("touch Gift(Clone)");
		Assert.Equal(2, CommonData.Instance.hasGifts);
		Assert.Equal(0, CommonData.Instance.maxNewGifts);
	}

	[Fact]
	public void AHouseTakesACarriedGiftOnce()
	{
		GameTests.Play();
		// With nothing carried, touching House1 leaves it listed.
		Assert.Contains(" House1,", Program.Do("touch House1"));
		CommonData.Instance.hasGifts = 1;
		var s = Program.Do("touch House1");
		Assert.Contains("HasGifts: 0\nGivenGifts: 1\n", s);
		Assert.Contains("se: deliver\n", s);
		Assert.DoesNotContain("House1", s);
		// Leaving Town1 and coming back rebuilds it, so House1 staying gone shows the delivery
		// outlives the scene.
		Do("touch ToTown2", "wait 3", "touch ToTown1");
		s = Program.Do("wait 3");
		Assert.DoesNotContain("House1", s);
		Assert.Contains(" House2,", s);
	}

	[Fact]
	public void ZonesChangeTheFieldAndPlaceThePlayer()
	{
		GameTests.Play();
		Program.Do("touch ToTown2");
		// The checks bracket the scene switch: 0.9 seconds after the touch Town1 is still loaded,
		// and 0.2 seconds later Town2 is.
		Assert.StartsWith("scenes: Boot, UI, Town1\nfade: 0.9", Program.Do("wait 0.9"));
		var s = Program.Do("wait 0.2");
		Assert.StartsWith("scenes: Boot, UI, Town2\n", s);
		Assert.Contains("player: (-20, 0, 0)\n", s);
		Assert.Contains("fade: 0\n", Program.Do("wait 1"));
		Program.Do("touch ToTown1");
		s = Program.Do("wait 3");
		Assert.StartsWith("scenes: Boot, UI, Town1\n", s);
		Assert.Contains("player: (20, 0, 0)\n", s);
		CommonData.Instance.isGameOver = true;
		// With isGameOver set, touching the zone loads nothing and leaves the fade at 0.
		Program.Do("touch ToTown2");
		Assert.StartsWith("scenes: Boot, UI, Town1\nfade: 0\n", Program.Do("wait 3"));
	}

	[Fact]
	public void TheHoleWarpsThePlayerAndCostsThirtySeconds()
	{
		GameTests.Play();
		Assert.Contains("se: warp\n", Program.Do("touch Hole"));
		// The warp lands between 0.7 and 0.8 seconds after the touch.
		Assert.Contains("player: (0, 0, 0)\n", Program.Do("wait 0.7"));
		Assert.Contains("player: (0, 0, -5)\n", Program.Do("wait 0.1"));
		Assert.Contains("fade: 0\nRemainTime: 04:28\n", Program.Do("wait 1.2"));
		Assert.Contains("PenaltyTime: 00:30 (alpha 0.49 at (0, 1.49, 0))\n", Program.Do("wait 1"));
		Assert.DoesNotContain("PenaltyTime", Program.Do("wait 1"));
		CommonData.Instance.isGameOver = true;
		// SendMessage reaches the Hole wherever the player is, so the player is put back at the
		// origin first and staying there shows no warp.
		GameObject.Find("Player").transform.position = Vector3.zero;
		Program.Do("touch Hole");
		var s = Program.Do("wait 2.1");
		Assert.Contains("fade: 0\nRemainTime: 04:23\n", s);
		Assert.Contains("player: (0, 0, 0)\n", s);
	}

	[Fact]
	public void TheSwitchOpensTheIceFloorAndLaterTheBridge()
	{
		GameTests.Play();
		Program.Do("touch ToTown2");
		Assert.DoesNotContain("Ice", Program.Do("wait 3"));
		var s = Program.Do("touch Switch");
		Assert.Contains(" Ice2Floor,", s);
		Assert.DoesNotContain("IceBridge", s);
		Do("touch ToTown1", "wait 3", "touch ToTown2");
		Assert.Contains(" IceBridge,", Program.Do("wait 3"));
	}

	[Fact]
	public void TheCameraKeepsNoYawAndGiftsSpin()
	{
		Town1WithGifts();
		Camera.main.transform.rotation = Quaternion.Euler(new Vector3(10, 45, 5));
		var gift = Host.Live<GiftItem>().First().transform;
		var y = gift.localRotation.eulerAngles.y;
		// Rotate was given 90 degrees a second on y, so one second turns the gift by 90, modulo
		// 360.
		Assert.Contains("camera: (10, 0, 5)", Program.Do("wait 1"));
		Assert.Equal((y + 90) % 360, gift.localRotation.eulerAngles.y, 0.01f);
	}

	[Fact]
	public void TheCameraDrawsThroughTwirlAndVortex()
	{
		GameTests.Play();
		var camera = Camera.main;
		var vortex = camera.targetTexture;
		var twirl = vortex.source;
		Assert.Same(camera.gameObject.GetComponent<Twirl>().shader, twirl.material.shader);
		// The twirl texture's source has no material, so it is the camera's own render, and Twirl
		// comes first in the chain.
		Assert.Equal(50f, twirl.material.values["_Angle"]);
		Assert.Equal(new Vector2(0.5f, 0.5f), twirl.material.values["_Center"]);
		Assert.Equal(new Vector2(0.3f, 0.3f), twirl.material.values["_Radius"]);
		Assert.Equal(new Vector2(0.4f, 0.4f), vortex.material.values["_Radius"]);
		Assert.Null(twirl.source.material);
	}

	[Fact]
	public void OnlyThePlayerSetsOffTriggers()
	{
		Town1WithGifts();
		CommonData.Instance.hasGifts = 1;
		var stone = new GameObject("Stone").AddComponent<Collider>();
		// Stone is made outside any builder, so it is in no scene; the messages are sent directly,
		// with no frame run between them.
		foreach (var name in new[] { "Gift(Clone)", "House1", "Hole", "ToTown2" }) GameObject.Find(name).SendMessage("OnTriggerEnter", stone);
		var s = Program.Do("wait 3");
		Assert.StartsWith("scenes: Boot, UI, Town1\nfade: 0\n", s);
		Assert.Contains("HasGifts: 1\nGivenGifts: 0\n", s);
		Assert.Contains(" House1,", s);
		Assert.Contains("player: (20, 0, 0)\n", s);
		Assert.Equal(3, Host.Live<GiftItem>().Count());
		Do("touch ToTown2", "wait 3");
		GameObject.Find("Switch").SendMessage("OnTriggerEnter", stone);
		Assert.False(CommonData.Instance.ice2PazzleCleared);
	}

	[Fact]
	public void UnknownGiftKeysAndWarpPointsChangeNothing()
	{
		Program.Start();
		var build = Host.scenes["Town1"];
		// The wrapper runs after the builder, so it replaces the key that Program gave House2.
		Host.scenes["Town1"] = () => {
			build();
			Host.Set(Host.objects.Last(g => g.name == "House2").GetComponent<GiftMarker>(), "giftKey", "Nope");
		};
		Do("wait 1", "enter");
		var s = Program.Do("wait 5");
		Assert.DoesNotContain("House2", s);
		Assert.Contains(" House1,", s);
		// An unknown warp point leaves the player at the origin and the fade at 0.
		Object.FindObjectOfType<WarpManager>().Warp("Nope", true);
		s = Program.Do("wait 1");
		Assert.Contains("fade: 0\n", s);
		Assert.Contains("player: (0, 0, 0)\n", s);
	}
}
