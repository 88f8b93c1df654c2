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
		bc.text = new GameObject("status").AddComponent<TextMesh>();
		GameObject s = new GameObject("soldier");
		s.AddComponent<Rigidbody>().useGravity = false;
		s.AddComponent<Collider>();
		s.AddComponent<AudioSource>();
		s.AddComponent<FactionObject>().factionName = "red";
		s.AddComponent<SoldierScript>();

		for (int i = 0; i < 145; i++) Engine.Frame(0.02f);
		Assert.Equal("white", b.GetComponent<FactionObject>().getFactionName());
		for (int i = 0; i < 10; i++) Engine.Frame(0.02f);
		Assert.Equal("red", b.GetComponent<FactionObject>().getFactionName());
	}
}
