// The start: does the engine's and the scene's part. It builds the game's scene from the project's
// classes on the Unity stand-in, wires their fields as Unity's scene and prefabs would, then plays
// it from typed commands: "<vertical> <horizontal> <seconds>" moves the joystick and steps the
// scene, "run" and "bite" press the buttons. The first argument, where given, seeds Random.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;

if (args.Length > 0)
	UnityEngine.Random.InitState(int.Parse(args[0]));
// This number is each pedestrian's layer and also the bit in the crocodile's mask, 1 << 8 = 256.
// Raycast tests layerMask & 1 << layer, so that mask reaches pedestrians only.
const int PedestrianLayer = 8;

// Each object starts on the ground plane at world x, z. SetParent keeps world position by default,
// so a child lands at those coordinates and not at an offset from its parent.
GameObject Make(string name, float x, float z, GameObject parent, params Type[] components)
{
	GameObject made = new GameObject(name, components);
	made.transform.position = new Vector3(x, 0f, z);
	if (parent)
		made.transform.SetParent(parent.transform);
	return made;
}
Material[] Materials(params string[] names) => names.Select(n => new Material { name = n }).ToArray();

// The crocodile, its bars, and the mouth props named as the pedestrian clones will be.
GameObject crocodile = Make("Crocodile", 0f, 0f, null, typeof(Animator), typeof(SphereCollider), typeof(CrocodileControl));
crocodile.tag = "croc";
CrocodileControl control = crocodile.GetComponent<CrocodileControl>();
// At z 1.2 the cube sits ahead of the crocodile while the crocodile's rotation is the identity,
// and as a child it moves and turns with it.
control.myCube = Make("myCube", 0f, 1.2f, crocodile);
control.myLayerMask = 1 << PedestrianLayer;
// Image requires a RectTransform, so each bar's Transform is swapped for one, and both bars begin
// full at fillAmount 1.
control.myHealthBar = Make("HealthBar", 0f, 0f, null, typeof(Image)).GetComponent<Image>();
control.mySprintBar = Make("SprintBar", 0f, 0f, null, typeof(Image)).GetComponent<Image>();
// Each prop sits 1 unit up under the crocodile with a Body renderer child, and starts inactive,
// out of the engine's messages.
control.MouthPersons = new[] { "Civilian_Father(Clone)", "Civilian_Mother(Clone)" }.Select(name =>
{
	GameObject mouthPerson = Make(name, 0f, 1f, crocodile);
	Make("Body", 0f, 1f, mouthPerson, typeof(SkinnedMeshRenderer));
	mouthPerson.SetActive(false);
	return mouthPerson;
}).ToArray();

// Two routes of four waypoints, chairs beside the first, water and a rotateCube trigger.
GameObject[] routes = { Make("Route1", 0f, 0f, null), Make("Route2", 0f, 0f, null) };
// The first number picks the route. Each route forms a 20-unit square: route 0 on positive x,
// route 1 mirrored onto negative x, with the waypoints as children in the listed order.
foreach ((int route, float x, float z) in new[] { (0, 20f, 20f), (0, 40f, 20f), (0, 40f, 40f), (0, 20f, 40f), (1, -20f, 20f), (1, -40f, 20f), (1, -40f, 40f), (1, -20f, 40f) })
	Make("WayPoint", x, z, routes[route]);
GameObject chairs = Make("Chairs", 0f, 0f, null, typeof(ChairsScript));
// Each chair lies 2 units off a corner of route 0: (22, 18) beside (20, 20), and (38, 42) beside
// (40, 40).
chairs.GetComponent<ChairsScript>().Cubes = new[] { Make("Chair1", 22f, 18f, null), Make("Chair2", 38f, 42f, null) };
GameObject water = Make("Water", 0f, 12f, null, typeof(SphereCollider));
water.tag = "water";
// Against a sphere of the default radius 0.5, the two meet once their centres are under 3.5 apart,
// e.g. at (0, 0, 9). Neither is a trigger, so they get collision enter and exit.
water.GetComponent<SphereCollider>().radius = 3f;
GameObject rotateCube = Make("RotateCube", 10f, 30f, null, typeof(SphereCollider));
rotateCube.tag = "rotateCube";
rotateCube.GetComponent<SphereCollider>().isTrigger = true;

// The pedestrian prefabs, under an inactive parent.
GameObject prefabs = Make("Prefabs", 0f, 0f, null);
// The inactive parent keeps the prefabs' behaviours, spheres and raycast hits dormant.
// Instantiate's clones go to the root and are active.
prefabs.SetActive(false);
// materialSlots sizes the Body's material array with empty slots: four for the father, one for the
// mother.
GameObject Pedestrian(string name, int materialSlots)
{
	GameObject person = Make(name, 0f, 0f, prefabs, typeof(Animator), typeof(SphereCollider), typeof(CivilianWayPoints));
	person.layer = PedestrianLayer;
	Make("Body", 0f, 0f, person, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>().materials = new Material[materialSlots];
	CivilianWayPoints walker = person.GetComponent<CivilianWayPoints>();
	walker.WayPoints = new Transform[4];
	walker.WayPointObjects = routes;
	walker.Crocodile = crocodile;
	walker.SittingCube = chairs;
	return person;
}

ClothMaterial cloth = Make("Spawner", 0f, 0f, null, typeof(ClothMaterial)).GetComponent<ClothMaterial>();
cloth.Crocodile = crocodile;
cloth.CrocodilePosition = Make("CrocodileStart", 0f, -5f, null);
cloth.Persons = new[] { Pedestrian("Civilian_Father", 4), Pedestrian("Civilian_Mother", 1) };
cloth.positions = new[] { Make("Spawn1", 25f, 20f, null), Make("Spawn2", -30f, 40f, null), Make("Spawn3", 40f, 30f, null) };
cloth.MaleMaterial = Materials("MaleCloth1", "MaleCloth2");
cloth.FemaleMaterial = Materials("FemaleCloth1", "FemaleCloth2");
(cloth.maleHead, cloth.Body, cloth.maleEye, cloth.Hair) = (new Material { name = "MaleHead" }, new Material { name = "Body" }, new Material { name = "MaleEye" }, new Material { name = "Hair" });
// There is one controller per spawn point plus two, so three points give Controller0 to
// Controller4.
cloth.Animators = Enumerable.Range(0, cloth.positions.Length + 2).Select(i => new RuntimeAnimatorController { name = "Controller" + i }).ToArray();

// Cameras; FollowController's private fields are set as Unity's serializer would.
GameObject followCamera = Make("FollowCamera", 0f, -10f, null, typeof(FollowController), typeof(Vortex));
// These lookups depend on the private field names; if either name changes, GetField returns null
// and SetValue throws NullReferenceException.
typeof(FollowController).GetField("target", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(followCamera.GetComponent<FollowController>(), crocodile.transform);
typeof(FollowController).GetField("distance", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(followCamera.GetComponent<FollowController>(), 6f);
CameraFollow topCamera = Make("TopCamera", 0f, 0f, null, typeof(CameraFollow)).GetComponent<CameraFollow>();
(topCamera.Target, topCamera.Distance) = (crocodile.transform, 8f);

// The minimap, a reactivated group, and a mesh turned inside out.
GameObject map = Make("Map", 0f, 0f, null, typeof(InnerMap));
((RectTransform)map.transform).sizeDelta = new Vector2(200f, 150f);
GameObject markers = Make("Markers", 0f, 0f, map, typeof(MarkerGroup));
MapArrow arrow = Make("Arrow", 0f, 0f, markers, typeof(Image), typeof(MapArrow)).GetComponent<MapArrow>();
GameObject demo = Make("Demo", 0f, 0f, null, typeof(DemoReactivator));
Make("DemoChild1", 0f, 0f, demo);
Make("DemoChild2", 0f, 0f, demo);
GameObject dome = Make("Dome", 0f, 0f, null, typeof(MeshCollider), typeof(ReverseNormals));
Mesh domeMesh = new Mesh { name = "Dome", normals = new[] { Vector3.up, Vector3.up, Vector3.up } };
domeMesh.SetTriangles(new[] { 0, 1, 2 }, 0);
dome.GetComponent<MeshFilter>().sharedMesh = domeMesh;

// Each call steps one frame at 60 per second. The arrow turns after the step so it follows this
// frame's heading, negated onto z: a heading of 90 gives -90.
void Step()
{
	Engine.Step(1f / 60f);
	arrow.rotate(Quaternion.Euler(0f, 0f, -crocodile.transform.eulerAngles.y));
}
Step();
Console.WriteLine($"map radius {map.GetComponent<InnerMap>().getMapRadius()}, reversed normal {dome.GetComponent<MeshCollider>().sharedMesh.normals[0]}");

string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// Words are read with the invariant culture, so 0.5, not 0,5; an unreadable word becomes NaN
	// and sends the line to the error branch.
	float[] numbers = words.Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
	// run and bite must be the whole trimmed line; extra words leave too few valid numbers, so the
	// line is rejected.
	if (line.Trim() == "run")
		control.MovementType();
	else if (line.Trim() == "bite")
		control.AttackPersonButton();
	else if (numbers.Length == 3 && !numbers.Any(float.IsNaN))
	{
		CrossPlatformInputManager.SetAxis("Vertical", numbers[0]);
		CrossPlatformInputManager.SetAxis("Horizontal", numbers[1]);
		// The loop counts against seconds times 60 as a float: 0.5 gives 30 steps, 0.01 gives one
		// (0 < 0.6), and zero or negative seconds give none but still print the state.
		for (int i = 0; i < numbers[2] * 60f; i++)
			Step();
	}
	else
	{
		Console.WriteLine($"can't read \"{line}\": give <vertical> <horizontal> <seconds>, run or bite");
		continue;
	}
	Console.Write($"t {Time.time:F2}: crocodile {crocodile.transform.position} heading {crocodile.transform.eulerAngles.y:F0} health {control.myHealthBar.fillAmount:F3} sprint {control.mySprintBar.fillAmount:F3} ");
	Console.Write($"swimming {control.swimming} target {(control.Target ? control.Target.name : "none")}, eaten {GamePlayPanel.animalsToKill} game over {GamePlayPanel.GameOver}, camera {followCamera.transform.position}");
	// FindObjectsOfType skips inactive objects, so the prefabs never appear; each walker lists
	// which of its walk, run and sit bools are true.
	foreach (CivilianWayPoints walker in UnityEngine.Object.FindObjectsOfType<CivilianWayPoints>())
		Console.Write($"; {walker.name} {walker.transform.position} {string.Join(",", new[] { "walk", "run", "sit" }.Where(walker.GetComponent<Animator>().GetBool))}");
	Console.WriteLine();
}
