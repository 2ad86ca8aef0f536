/*
 * Tests pedestrian spawning, route walking, chair use and flight from the crocodile. The fixture
 * keeps a crocodile at z -100, out of every range tested, and a chair list that starts empty. A
 * slot of ChairsScript.Cubes set to null marks a claimed chair. The assertions below imply a
 * walking rate of 1.5 units a second and a running rate of 4.5.
 */
using UnityEngine;
using Xunit;

public class PedestrianTests : SceneTest
{
	readonly GameObject crocodile;
	readonly ChairsScript chairs;

	public PedestrianTests()
	{
		// Stays far beyond the fifteen-unit flight range until a test moves it.
		crocodile = Make("Crocodile", 0f, -100f, typeof(SphereCollider));
		crocodile.tag = "croc";
		chairs = Make("Chairs", 0f, 0f, typeof(ChairsScript)).GetComponent<ChairsScript>();
		chairs.Cubes = new GameObject[0];
	}

	/// <summary>A pedestrian at the origin on one route, whose points lie along x and z as given.</summary>
	CivilianWayPoints Pedestrian(params float[] route)
	{
		CivilianWayPoints walker = Body("Civilian_Father(Clone)", 0f, 0f).AddComponent<CivilianWayPoints>();
		GameObject routeObject = Make("Route", 0f, 0f);
		for (int i = 0; i < route.Length; i += 2)
			Make("WayPoint", route[i], route[i + 1]).transform.SetParent(routeObject.transform);
		// Only the array length is set here; the points themselves exist only as children of the
		// route object, one point for each two floats.
		walker.WayPoints = new Transform[route.Length / 2];
		walker.WayPointObjects = new[] { routeObject };
		walker.Crocodile = crocodile;
		walker.SittingCube = chairs.gameObject;
		return walker;
	}

	[Fact]
	public void SpawnerPlacesTheCrocodileAndClonesPedestriansWithClothes()
	{
		ClothMaterial spawner = Make("Spawner", 0f, 0f, typeof(ClothMaterial)).GetComponent<ClothMaterial>();
		GameObject prefabs = Make("Prefabs", 0f, 0f);
		prefabs.SetActive(false);
		// The prefabs sit under an inactive parent, so FindObjectsOfType returns only the two
		// active clones.
		spawner.Persons = new[] { Body("Civilian_Father", 0f, 0f), Body("Civilian_Mother", 0f, 0f) };
		foreach (GameObject person in spawner.Persons)
			person.transform.SetParent(prefabs.transform);
		spawner.Persons[0].GetComponentInChildren<SkinnedMeshRenderer>().materials = new Material[4];
		spawner.Crocodile = crocodile;
		spawner.CrocodilePosition = Make("Start", 3f, 4f);
		spawner.positions = new[] { Make("Spawn", 10f, 0f), Make("Spawn", 20f, 0f) };
		spawner.MaleMaterial = new[] { new Material() };
		spawner.FemaleMaterial = new[] { new Material() };
		(spawner.maleHead, spawner.maleEye, spawner.Hair) = (new Material(), new Material(), new Material());
		spawner.Animators = new[] { new RuntimeAnimatorController(), new RuntimeAnimatorController(), new RuntimeAnimatorController(), new RuntimeAnimatorController() };
		// Seeds UnityEngine.Random so every run sees the same outcome asserted below.
		Random.InitState(3);
		Engine.Step(1f / 60f);
		Assert.Equal(new Vector3(3f, 0f, 4f), crocodile.transform.position);
		Animator[] clones = Object.FindObjectsOfType<Animator>();
		Assert.Equal(new[] { "Civilian_Father(Clone)", "Civilian_Mother(Clone)" }, System.Array.ConvertAll(clones, c => c.name));
		Assert.Equal(new Vector3(20f, 0f, 0f), clones[1].transform.position);
		// The male clone gets a fresh four-slot array: head, body, eye, hair.
		Assert.Equal(new[] { spawner.maleHead, spawner.MaleMaterial[0], spawner.maleEye, spawner.Hair }, clones[0].GetComponentInChildren<SkinnedMeshRenderer>().materials);
		Assert.Same(spawner.FemaleMaterial[0], clones[1].GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial);
		Assert.Same(spawner.Animators[3], clones[1].runtimeAnimatorController);
		// The prefabs keep their own looks.
		Assert.Equal(new Material[4], spawner.Persons[0].GetComponentInChildren<SkinnedMeshRenderer>().materials);
		Assert.Null(spawner.Persons[1].GetComponent<Animator>().runtimeAnimatorController);
	}

	[Fact]
	public void WalksItsRouteAndGoesOnWithinTwoUnits()
	{
		CivilianWayPoints walker = Pedestrian(0f, 0f, 0f, 6f, 6f, 6f);
		// The route runs (0,0), (0,6), (6,6), and two seconds at 1.5 a second reach z 3. At z 4.5
		// the walker is 1.5 from the second point, inside two units, so it moves on to index 2.
		Run(2f);
		Assert.Equal(3f, walker.transform.position.z, 0.01f);
		Assert.True(walker.GetComponent<Animator>().GetBool("walk"));
		walker.transform.position = new Vector3(0f, 0f, 4.5f);
		walker.WalkAcending();
		Assert.Equal(2, walker.PointNumber);
	}

	[Fact]
	public void BackwardWalkWrapsFromTheFirstPointToTheLast()
	{
		CivilianWayPoints walker = Pedestrian(0f, 0f, 0f, 6f, 6f, 6f);
		Engine.Step(1f / 60f);
		// Stepping back from index 0 wraps to 2, the last of three points.
		walker.PointNumber = 0;
		walker.WalkDecending();
		Assert.Equal(2, walker.PointNumber);
	}

	[Fact]
	public void SitsOnAFreeChairForFifteenSeconds()
	{
		CivilianWayPoints walker = Pedestrian(0f, 40f, 0f, 50f);
		GameObject chair = Make("Chair", 0f, 4f);
		chairs.Cubes = new[] { chair };
		// At 1.5 a second the walker is about 1.15 units short of the chair at 1.9 seconds and
		// about 0.85 short at 2.1, and the claim is expected in between. It is then seated within
		// 2.5 seconds and stands up after fifteen.
		Run(1.9f);
		Assert.Same(chair, chairs.Cubes[0]);
		Run(0.2f);
		Assert.Null(chairs.Cubes[0]);
		Run(2.5f);
		Assert.True(Vector3.Distance(chair.transform.position, walker.transform.position) < 0.2f);
		Assert.True(walker.GetComponent<Animator>().GetBool("sit"));
		Run(15f);
		Assert.False(walker.GetComponent<Animator>().GetBool("sit"));
	}

	[Fact]
	public void TakesTheLastNearChairAndHandsItBackBeyondFiveUnits()
	{
		CivilianWayPoints walker = Pedestrian(0f, 40f, 0f, 50f);
		GameObject near = Make("Near", -3f, 0f), last = Make("Last", 3f, 0f);
		chairs.Cubes = new[] { near, last, Make("Far", 8f, 0f) };
		// Near and Last are both 3 units from the start and Far is 8, and the claim goes to the
		// later of the two near ones. Its slot stays null while the walker is within 5 units and
		// is refilled one frame after.
		Run(20f);
		Assert.Same(last, walker.ChairCubeToMove);
		Assert.Null(chairs.Cubes[1]);
		while (Vector3.Distance(walker.transform.position, last.transform.position) <= 5f)
		{
			Assert.Null(chairs.Cubes[1]);
			Engine.Step(1f / 60f);
		}
		Engine.Step(1f / 60f);
		Assert.Same(last, chairs.Cubes[1]);
		// Handed back once: another pedestrian's claim stands.
		chairs.Cubes[1] = null;
		Engine.Step(1f / 60f);
		Assert.Null(chairs.Cubes[1]);
	}

	[Fact]
	public void HandsBackAChairItRunsFromBeforeReachingIt()
	{
		Pedestrian(0f, 40f, 0f, 50f);
		GameObject other = Make("Other", -4f, 3f), chair = Make("Chair", 4f, 3f);
		chairs.Cubes = new[] { other, chair };
		Run(2.5f);
		Assert.Null(chairs.Cubes[1]);
		// Ten units behind, the crocodile sets off the flight, and two seconds later the claimed
		// chair is back and the list is as it began.
		crocodile.transform.position = new Vector3(0f, 0f, -10f);
		Run(2f);
		Assert.Equal(new[] { other, chair }, chairs.Cubes);
	}

	[Fact]
	public void RunsFromTheCrocodileWithinFifteenUnits()
	{
		CivilianWayPoints walker = Pedestrian(0f, 0f, 0f, 40f);
		crocodile.transform.position = new Vector3(0f, 0f, -10f);
		Run(1f);
		// From z -10 the crocodile is within fifteen units, so one second of running covers 4.5.
		Assert.Equal(4.5f, walker.transform.position.z, 0.01f);
		Assert.True(walker.GetComponent<Animator>().GetBool("run"));
	}

	[Fact]
	public void FleesAlongTheCrocodilesHeadingAndWalksAgainBeyondFifteen()
	{
		CivilianWayPoints walker = Pedestrian(0f, 0f, 0f, 40f);
		// A crocodile facing +x makes the walker turn to 90 degrees and flee along x. Once the
		// crocodile is far again, one second covers the walking 1.5 units.
		crocodile.transform.position = new Vector3(0f, 0f, 10f);
		crocodile.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Run(1f);
		Assert.Equal(90f, walker.transform.eulerAngles.y, 0.01f);
		Assert.Equal(3.5f, walker.transform.position.x, 0.1f);
		crocodile.transform.position = new Vector3(0f, 0f, -100f);
		Vector3 fled = walker.transform.position;
		Run(1f);
		Assert.Equal(1.5f, Vector3.Distance(fled, walker.transform.position), 0.05f);
		Assert.True(walker.GetComponent<Animator>().GetBool("walk"));
	}

	[Fact]
	public void RotateCubeEndsTheFlight()
	{
		CivilianWayPoints walker = Pedestrian(0f, 0f, 0f, 40f);
		crocodile.transform.position = new Vector3(0f, 0f, 10f);
		crocodile.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		GameObject rotateCube = Make("RotateCube", 5f, 0f, typeof(SphereCollider));
		rotateCube.tag = "rotateCube";
		rotateCube.GetComponent<SphereCollider>().isTrigger = true;
		Run(2f);
		// A rotateCube trigger at x 5 on the flight path ends the flight, and the walker heads
		// back up its route past z 3.
		Assert.True(walker.transform.position.z > 3f);
	}
}
