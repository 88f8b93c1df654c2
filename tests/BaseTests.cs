/*
 * Checks base capture, first on a base and soldier built by hand and then in the Valley scene with
 * the player near the neutral base. They check capture time, the status text, decay when the
 * capturer leaves, and the new faction's material. Parallel runs are switched off because every
 * test drives the one shared Engine.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BaseTests {
	[Fact]
	public void SoldierOfAnotherFactionCapturesBaseIn3Seconds() {
		Engine.Reset();
		GameObject b = new GameObject("base") { tag = "base" };
		b.AddComponent<FactionObject>().factionName = "white";
		b.AddComponent<Collider>().isTrigger = true;
		BaseController bc = b.AddComponent<BaseController>();
		// The controller writes its status to this text, so the bare base needs one.
		bc.text = new GameObject("status").AddComponent<TextMesh>();
		GameObject s = new GameObject("soldier");
		s.AddComponent<Rigidbody>().useGravity = false;
		s.AddComponent<Collider>();
		s.AddComponent<AudioSource>();
		s.AddComponent<FactionObject>().factionName = "red";
		s.AddComponent<SoldierScript>();

		// 145 frames of 0.02 s is 2.9 s and the base is still white. Ten more frames reach 3.1 s
		// and it is red.
		for (int i = 0; i < 145; i++) Engine.Frame(0.02f);
		Assert.Equal("white", b.GetComponent<FactionObject>().getFactionName());
		for (int i = 0; i < 10; i++) Engine.Frame(0.02f);
		Assert.Equal("red", b.GetComponent<FactionObject>().getFactionName());
	}

	[Fact]
	public void PlayerCaptureShowsPercentDecaysWhenLeftAndSetsMaterial() {
		GameObject player = Play.Valley();
		GameObject b = GameObject.Find("NeutralBase");
		BaseController bc = b.GetComponent<BaseController>();
		player.transform.position = new Vector3(0, 0.5f, 20);
		Play.Wait(1.5f);
		Assert.Equal("Capturing: 50 %", bc.text.text);
		player.transform.position = new Vector3(0, 0.5f, 0);
		// After leaving, the progress is gone within 2.1 s.
		Play.Wait(2.1f);
		Assert.Equal("", bc.text.text);
		player.transform.position = new Vector3(0, 0.5f, 20);
		// Capture restarts from zero: at 2.9 s the base is still neutral, and at 3.1 s it is
		// white.
		Play.Wait(2.9f);
		Assert.Equal("neutral", b.GetComponent<FactionObject>().getFactionName());
		Play.Wait(0.2f);
		Assert.Equal("white", b.GetComponent<FactionObject>().getFactionName());
		Assert.Equal("white", b.transform.Cast<Transform>().First().GetComponent<Renderer>().material.name);
	}
}
