using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CrocodileTests
{
	public CrocodileTests()
	{
		Engine.Clear();
		CrossPlatformInputManager.SetAxis("Vertical", 0f);
		CrossPlatformInputManager.SetAxis("Horizontal", 0f);
	}

	static CrocodileControl Crocodile()
	{
		GameObject crocodile = new GameObject("Crocodile", typeof(Animator), typeof(SphereCollider), typeof(CrocodileControl)) { tag = "croc" };
		CrocodileControl control = crocodile.GetComponent<CrocodileControl>();
		control.myCube = new GameObject("myCube");
		control.myCube.transform.SetParent(crocodile.transform);
		control.myHealthBar = new GameObject("Health", typeof(Image)).GetComponent<Image>();
		control.mySprintBar = new GameObject("Sprint", typeof(Image)).GetComponent<Image>();
		control.MouthPersons = new GameObject[0];
		return control;
	}

	static void Run(float seconds)
	{
		for (int i = 0; i < seconds * 60f; i++)
			Engine.Step(1f / 60f);
	}

	[Fact]
	public void VerticalAxisMovesTheCrocodileForwardWalking()
	{
		CrocodileControl crocodile = Crocodile();
		CrossPlatformInputManager.SetAxis("Vertical", 1f);
		Run(1f);
		Assert.Equal(2f, crocodile.transform.position.z, 0.01f);
		Assert.True(crocodile.GetComponent<Animator>().GetBool("walk"));
	}
}
