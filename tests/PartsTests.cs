/*
 * Checks the game's smaller components one at a time: animator state behaviours clearing flags,
 * the two camera followers, minimap pieces, the demo reactivator, the reversed-normal mesh and the
 * vortex image effect. Each test builds only the objects the component touches and steps frames
 * where the component works in its update.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class PartsTests : SceneTest
{
	[Fact]
	public void EnteringAStateClearsItsOneShotFlags()
	{
		Animator animator = Make("Animator", 0f, 0f, typeof(Animator)).GetComponent<Animator>();
		foreach (string flag in new[] { "hit", "walkBite", "shoot" })
			animator.SetBool(flag, true);
		// The crocodile state clears hit and walkBite but leaves shoot, which only the soldier
		// state clears.
		new CrocodileOnstate().OnStateEnter(animator, new AnimatorStateInfo(), 0);
		Assert.False(animator.GetBool("hit") || animator.GetBool("walkBite"));
		Assert.True(animator.GetBool("shoot"));
		new soldierOnState().OnStateEnter(animator, new AnimatorStateInfo(), 0);
		Assert.False(animator.GetBool("shoot"));
	}

	[Fact]
	public void CamerasFollowTheirTargets()
	{
		GameObject target = Make("Target", 10f, 10f);
		target.transform.Rotate(0f, 90f, 0f);
		FollowController follow = Make("Follow", 0f, 0f, typeof(FollowController)).GetComponent<FollowController>();
		// The target field is private, so the test sets it by reflection.
		typeof(FollowController).GetField("target", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(follow, target.transform);
		CameraFollow behind = Make("Behind", 0f, 0f, typeof(CameraFollow)).GetComponent<CameraFollow>();
		(behind.Target, behind.Distance) = (target.transform, 5f);
		behind.transform.Rotate(0f, 45f, 0f);
		Run(15f);
		// The target at (10, 0, 10) faces +x after its 90 degree turn. One follower is expected 4
		// units behind it and 1.5 up, matching its heading. The other is expected 5 units back
		// along world z, with its own 45 degree yaw reset to 0.
		Assert.True(Vector3.Distance(new Vector3(6f, 1.5f, 10f), follow.transform.position) < 0.05f);
		Assert.Equal(90f, follow.transform.eulerAngles.y, 0.5f);
		Assert.Equal(new Vector3(10f, 0f, 5f), behind.transform.position);
		Assert.Equal(0f, behind.transform.eulerAngles.y, 0.01f);
	}

	[Fact]
	public void MinimapGivesItsRadiusTurnsItsArrowAndHandsOutItsMarkerRect()
	{
		GameObject map = Make("Map", 0f, 0f, typeof(InnerMap));
		((RectTransform)map.transform).sizeDelta = new Vector2(200f, 100f);
		// Radius is half the smaller side: 100 gives 50, then 80 gives 40.
		Assert.Equal(50f, map.GetComponent<InnerMap>().getMapRadius());
		((RectTransform)map.transform).sizeDelta = new Vector2(80f, 100f);
		Assert.Equal(40f, map.GetComponent<InnerMap>().getMapRadius());
		MapArrow arrow = Make("Arrow", 0f, 0f, typeof(Image), typeof(MapArrow)).GetComponent<MapArrow>();
		arrow.transform.SetParent(map.transform);
		map.transform.Rotate(0f, 0f, 30f);
		// Under a parent turned 30 degrees the arrow still ends at 45 world degrees, not 75.
		arrow.rotate(Quaternion.Euler(0f, 0f, 45f));
		Assert.Equal(45f, arrow.transform.eulerAngles.z, 0.01f);
		GameObject markers = Make("Markers", 0f, 0f, typeof(MarkerGroup));
		Assert.Same(markers.transform, markers.GetComponent<MarkerGroup>().MarkerGroupRect);
	}

	[Fact]
	public void MapArrowWithoutARectTransformLogsItsError()
	{
		TextWriter standardError = Console.Error;
		StringWriter log = new StringWriter();
		// Console.Error is swapped to capture the message and restored in finally, so a failing
		// assert cannot leave it redirected for later tests.
		Console.SetError(log);
		try
		{
			Assert.Null(Make("Arrow", 0f, 0f, typeof(MapArrow)).GetComponent<MapArrow>().ArrowRect);
		}
		finally
		{
			Console.SetError(standardError);
		}
		Assert.Contains("RectTransform not found", log.ToString());
	}

	class EnableCounter : MonoBehaviour
	{
		public int enables;
		void OnEnable() => enables++;
	}

	[Fact]
	public void DemoReactivatorSwitchesItsTreeAtOnceThenEveryDelay()
	{
		GameObject demo = Make("Demo", 0f, 0f, typeof(DemoReactivator), typeof(EnableCounter));
		demo.GetComponent<DemoReactivator>().TimeDelayToReactivate = 1f;
		EnableCounter child = Make("Child", 0f, 0f, typeof(EnableCounter)).GetComponent<EnableCounter>();
		child.transform.SetParent(demo.transform);
		Engine.Step(1f / 60f);
		// After the first frame the child has been enabled twice and the demo once; after the
		// one-second delay the demo's count reaches 2 and both are active.
		Assert.Equal(1, demo.GetComponent<EnableCounter>().enables);
		Assert.Equal(2, child.enables);
		Run(1.1f);
		Assert.Equal(2, demo.GetComponent<EnableCounter>().enables);
		Assert.True(demo.activeSelf && child.gameObject.activeSelf);
	}

	[Fact]
	public void ReverseNormalsFlipsItsOwnMeshForTheCollider()
	{
		GameObject dome = Make("Dome", 0f, 0f, typeof(MeshCollider), typeof(ReverseNormals));
		Mesh shared = new Mesh { normals = new[] { Vector3.up, Vector3.up, Vector3.up } };
		shared.SetTriangles(new[] { 0, 1, 2 }, 0);
		dome.GetComponent<MeshFilter>().sharedMesh = shared;
		Engine.Step(1f / 60f);
		Mesh reversed = dome.GetComponent<MeshCollider>().sharedMesh;
		Assert.Equal(-Vector3.up, reversed.normals[2]);
		// Triangle 0, 1, 2 comes back as 1, 0, 2, wound the other way, with negated normals, while
		// the shared mesh keeps its up normals.
		Assert.Equal(new[] { 1, 0, 2 }, reversed.GetTriangles(0));
		Assert.Equal(Vector3.up, shared.normals[0]);
		// Without a MeshCollider it flips the mesh all the same.
		GameObject bare = Make("Bare", 0f, 0f, typeof(ReverseNormals));
		bare.GetComponent<MeshFilter>().sharedMesh = shared;
		Engine.Step(1f / 60f);
		Assert.Equal(-Vector3.up, bare.GetComponent<MeshFilter>().mesh.normals[0]);
	}

	[Fact]
	public void VortexSwirlsEachFrameWithItsSettings()
	{
		Vortex vortex = Make("Camera", 0f, 0f, typeof(Vortex)).GetComponent<Vortex>();
		(vortex.angle, vortex.center, vortex.radius) = (30f, new Vector2(0.25f, 0.75f), new Vector2(0.1f, 0.2f));
		Engine.Step(1f / 60f);
		// The values match what RenderDistortion stores: center in x and y, radius in z and w.
		Assert.Equal(30f, vortex.material.GetFloat("_Angle"));
		Assert.Equal(new Vector4(0.25f, 0.75f, 0.1f, 0.2f), vortex.material.GetVector("_CenterRadius"));
	}
}
