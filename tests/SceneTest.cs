/*
 * Base for the scene tests: each construction empties the engine, seeds UnityEngine.Random with 0,
 * centres the joystick axes and zeroes the static GamePlayPanel state. Parallel runs are off
 * because these statics and the axis table are shared by every test. The helpers build plain
 * objects, the crocodile and pedestrian bodies on the ground plane at y 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds its own small scene on an empty one, with the joystick at rest.</summary>
public abstract class SceneTest
{
	protected const int PedestrianLayer = 8;

	protected SceneTest()
	{
		Engine.Clear();
		UnityEngine.Random.InitState(0);
		CrossPlatformInputManager.SetAxis("Vertical", 0f);
		CrossPlatformInputManager.SetAxis("Horizontal", 0f);
		GamePlayPanel.animalsToKill = 0;
		GamePlayPanel.GameOver = false;
	}

	protected static GameObject Make(string name, float x, float z, params Type[] components)
	{
		GameObject made = new GameObject(name, components);
		made.transform.position = new Vector3(x, 0f, z);
		return made;
	}

	protected static CrocodileControl Crocodile(params GameObject[] mouthPersons)
	{
		GameObject crocodile = Make("Crocodile", 0f, 0f, typeof(Animator), typeof(SphereCollider), typeof(CrocodileControl));
		crocodile.tag = "croc";
		CrocodileControl control = crocodile.GetComponent<CrocodileControl>();
		control.myCube = Make("myCube", 0f, 1f);
		control.myCube.transform.SetParent(crocodile.transform);
		// 1 << 8 is 256, a mask of the pedestrian layer alone, the layer Body puts prey on.
		control.myLayerMask = 1 << PedestrianLayer;
		control.myHealthBar = Make("Health", 0f, 0f, typeof(Image)).GetComponent<Image>();
		control.mySprintBar = Make("Sprint", 0f, 0f, typeof(Image)).GetComponent<Image>();
		control.MouthPersons = mouthPersons;
		return control;
	}

	/// <summary>A body on the pedestrians' layer, with a renderer child, as a spawned pedestrian has.</summary>
	protected static GameObject Body(string name, float x, float z)
	{
		GameObject body = Make(name, x, z, typeof(Animator), typeof(SphereCollider));
		body.layer = PedestrianLayer;
		Make("Mesh", x, z, typeof(SkinnedMeshRenderer)).transform.SetParent(body.transform);
		return body;
	}

	protected static void Run(float seconds)
	{
		// Steps frames of 1/60 second while i is below seconds * 60, so Run(1f) is 60 frames and
		// Run(0.5f) is 30.
		for (int i = 0; i < seconds * 60f; i++)
			Engine.Step(1f / 60f);
	}
}
