/*
 * Drives the crocodile controller as play does: the Vertical axis is written through
 * CrossPlatformInputManager, time passes by Run or single Engine.Step frames, and on-screen
 * buttons are called as methods. Each test then reads z position, Animator bools, the health and
 * sprint fill amounts and the static GamePlayPanel counters, which SceneTest resets before every
 * test.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class CrocodileTests : SceneTest
{
	[Fact]
	public void VerticalAxisMovesTheCrocodileForwardWalking()
	{
		// One second at full forward axis is 60 frames, and the expected z of 2 means a walking
		// rate of 2 units a second.
		CrocodileControl crocodile = Crocodile();
		CrossPlatformInputManager.SetAxis("Vertical", 1f);
		Run(1f);
		Assert.Equal(2f, crocodile.transform.position.z, 0.01f);
		Assert.True(crocodile.GetComponent<Animator>().GetBool("walk"));
	}

	[Fact]
	public void RunModeIsFasterAndBackwardMovesBack()
	{
		CrocodileControl crocodile = Crocodile();
		Engine.Step(1f / 60f);
		// Toggles to running, so one second forward ends near z 5.
		crocodile.MovementType();
		CrossPlatformInputManager.SetAxis("Vertical", 1f);
		Run(1f);
		Assert.Equal(5f, crocodile.transform.position.z, 0.1f);
		Assert.True(crocodile.GetComponent<Animator>().GetBool("run"));
		// Toggles back to walking, so a second backward takes the walking 2 units off, from 5 down
		// to 3.
		crocodile.MovementType();
		CrossPlatformInputManager.SetAxis("Vertical", -1f);
		Run(1f);
		Assert.Equal(3f, crocodile.transform.position.z, 0.1f);
	}

	[Fact]
	public void SwimsOnlyWhileTouchingWater()
	{
		CrocodileControl crocodile = Crocodile();
		// The lake spans z 1 to 5: one second of walking leaves the crocodile near z 2 inside it,
		// and two more carry it out.
		GameObject lake = Make("Lake", 0f, 3f, typeof(SphereCollider));
		lake.tag = "water";
		lake.GetComponent<SphereCollider>().radius = 2f;
		CrossPlatformInputManager.SetAxis("Vertical", 1f);
		Run(1f);
		Assert.True(crocodile.swimming);
		Assert.True(crocodile.GetComponent<Animator>().GetBool("swim"));
		Run(2f);
		Assert.False(crocodile.swimming);
	}

	[Fact]
	public void RaysPickPreyAhead()
	{
		CrocodileControl crocodile = Crocodile();
		GameObject prey = Body("Prey", 0f, 6f);
		Engine.Step(1f / 60f);
		crocodile.Raycasting();
		Assert.Same(prey, crocodile.Target);
	}

	[Fact]
	public void RaysSkipBodiesOffTheMaskOrBeyondTen()
	{
		CrocodileControl crocodile = Crocodile();
		// This body is past the ten-unit reach, and the next is close but on layer 0, outside a
		// mask of layer 8 alone, so neither is picked.
		Body("Far", 0f, 12f);
		Body("OtherLayer", 0f, 5f).layer = 0;
		Engine.Step(1f / 60f);
		crocodile.Raycasting();
		Assert.True(crocodile.Target == null);
	}

	[Fact]
	public void BiteHidesThePreyInTheMouthThenEatsIt()
	{
		// The hidden mouth copy has the prey's name, and the bite is expected to show it in the
		// prey's materials and hide the prey.
		GameObject mouth = Body("Civilian_Father(Clone)", 0f, 0f);
		mouth.SetActive(false);
		CrocodileControl crocodile = Crocodile(mouth);
		GameObject prey = Body("Civilian_Father(Clone)", 0f, 3f);
		prey.GetComponentInChildren<SkinnedMeshRenderer>().materials = new[] { new Material(), new Material() };
		Engine.Step(1f / 60f);
		crocodile.myHealthBar.fillAmount = 0.4f;
		crocodile.AttackPersonButton();
		Run(0.5f);
		Assert.False(prey.activeSelf);
		Assert.True(mouth.activeSelf);
		Assert.Equal(prey.GetComponentInChildren<SkinnedMeshRenderer>().materials, mouth.GetComponentInChildren<SkinnedMeshRenderer>().materials);
		Run(3f);
		Assert.True(prey == null);
		Assert.False(mouth.activeSelf);
		Assert.Equal(1, GamePlayPanel.animalsToKill);
		Assert.Equal(0.9f, crocodile.myHealthBar.fillAmount, 0.01f);
	}

	[Fact]
	public void BiteNeedsReachAndADistantTargetIsDropped()
	{
		CrocodileControl crocodile = Crocodile();
		GameObject prey = Body("Prey", 0f, 4f);
		Engine.Step(1f / 60f);
		// At 4 units the prey is out of bite reach and at 3 it is within; moved to 6, one frame
		// drops it and ends the attack.
		crocodile.AttackPersonButton();
		Assert.False(crocodile.AttackNow);
		prey.transform.position = new Vector3(0f, 0f, 3f);
		crocodile.AttackPersonButton();
		Assert.True(crocodile.AttackNow);
		prey.transform.position = new Vector3(0f, 0f, 6f);
		Engine.Step(1f / 60f);
		Assert.True(crocodile.Target == null);
		Assert.False(crocodile.AttackNow);
	}

	[Fact]
	public void FemaleMealShowsHerSharedMaterialAndCapsHealth()
	{
		GameObject mouth = Body("Civilian_Mother(Clone)", 0f, 0f);
		mouth.SetActive(false);
		CrocodileControl crocodile = Crocodile(mouth);
		GameObject prey = Body("Civilian_Mother(Clone)", 0f, 3f);
		Material dress = prey.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial = new Material();
		Engine.Step(1f / 60f);
		crocodile.AttackPersonButton();
		Run(0.5f);
		Assert.Same(dress, mouth.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial);
		Run(3f);
		Assert.Equal(1f, crocodile.myHealthBar.fillAmount, 0.01f);
	}

	[Fact]
	public void HealthDrainsAndUnderOnePercentTheCrocodileDies()
	{
		CrocodileControl crocodile = Crocodile();
		// Ten seconds take 0.1 off a full bar, 0.01 a second; the damage then leaves 0.005, under
		// one percent, so forward input moves nothing and the game ends.
		Run(10f);
		Assert.Equal(0.9f, crocodile.myHealthBar.fillAmount, 0.001f);
		crocodile.TakeDamage(0.895f);
		CrossPlatformInputManager.SetAxis("Vertical", 1f);
		Run(1f);
		Assert.Equal(0f, crocodile.transform.position.z);
		Assert.True(crocodile.GetComponent<Animator>().GetBool("death"));
		Assert.True(GamePlayPanel.GameOver);
	}

	[Fact]
	public void SprintRefillsWalkingAndDrainsOnlyWhileRunning()
	{
		CrocodileControl crocodile = Crocodile();
		Engine.Step(1f / 60f);
		// From 0.5, ten seconds in walk mode at rest add 0.1; in run mode standing still adds
		// nothing, and ten seconds running forward take 0.1 off.
		crocodile.mySprintBar.fillAmount = 0.5f;
		Run(10f);
		Assert.Equal(0.6f, crocodile.mySprintBar.fillAmount, 0.001f);
		crocodile.MovementType();
		Run(10f);
		Assert.Equal(0.6f, crocodile.mySprintBar.fillAmount, 0.001f);
		CrossPlatformInputManager.SetAxis("Vertical", 1f);
		Run(10f);
		Assert.Equal(0.5f, crocodile.mySprintBar.fillAmount, 0.001f);
	}
}
