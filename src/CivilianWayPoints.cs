/*
 * Drives one civilian. It picks a random route and walk style, walks between waypoints, borrows a
 * free chair from a shared ChairsScript list to sit on, and runs when the Crocodile is within 15
 * units. Each frame Update runs WalkOrRun, then PersonWalk, then the chair search or sit logic,
 * and later steps can overwrite flags and animator bools set by earlier ones. While a chair is
 * held, its slot in ChairsScript.Cubes is null, so other civilians skip it. It is put back once
 * the holder is more than 5 units away.
 */
using UnityEngine;

public class CivilianWayPoints : MonoBehaviour
{
    /// <summary>
    /// Start fills this from the chosen route's children, so it needs at least that many slots. The
    /// walk methods cycle over its full Length.
    /// </summary>
    public Transform[] WayPoints;
    public GameObject[] WayPointObjects;
    public GameObject Crocodile;
    public GameObject ChairCubeToMove;

    public GameObject SittingCube;
    public GameObject centerCube;

    private Animator myAnim;
    /// <summary>
    /// Index of the target waypoint. Start sets it to 1, so the walk begins toward the route's
    /// second child.
    /// </summary>
    public int PointNumber;

    private bool sitting;
    private bool run;
    private bool CrocHit;
    private bool rotatePerson;
    /// <summary>
    /// Set when the waypoint index advances and cleared whenever the person moves. It stays set
    /// while sitting, which stops the index advancing every frame.
    /// </summary>
    public int counter;
    public int rotateCounter;
    public float sittingTime;
    /// <summary>
    /// 1 while this person holds a chair taken out of the shared list, 0 otherwise. NotsitCheck
    /// only searches at 0.
    /// </summary>
    public float CubeActiveCounter;

    public float CubeFindTime;

    private int chairIndex;

    private int routeIndex;
    private int walkType;

    // Use this for initialization
    void Start()
    {

        // Integer Random.Range excludes the upper bound, so walkType is 0, 1 or 2.
        walkType = Random.Range(0, 3);

        routeIndex = Random.Range(0, WayPointObjects.Length);

        for (int i = 0; i < WayPointObjects[routeIndex].transform.childCount; i++)
        {
            WayPoints[i] = WayPointObjects[routeIndex].transform.GetChild(i);
        }

        myAnim = GetComponent<Animator>();

        rotatePerson = false;
        CrocHit = false;
        run = false;
        sitting = false;
        rotateCounter = 0;
        CubeActiveCounter = 0;
        CubeFindTime = 2.0f;
        counter = 0;
        sittingTime = 15;
        PointNumber = 1;


    }


    void Update()
    {
        // WalkOrRun goes first so run and sitting are current. sitCheck runs last so its sit bools
        // override the walk bools set earlier.
        WalkOrRun();
        PersonWalk();
        if (!sitting)
        {
            NotsitCheck();
        }

        if (sitting)
        {
            sitCheck();
        }

    }

    public void sitCheck()
    {
        // Under 0.2 units from the chair, sittingTime counts down. At 0 the person stands and the
        // next search waits 5 s. Exactly 0.2 matches neither branch, and while running neither
        // runs.
        if (Vector3.Distance(transform.position, ChairCubeToMove.transform.position) < .2 && run == false)
        {
            transform.rotation = ChairCubeToMove.transform.localRotation;
            CubeActiveCounter = 1;
            myAnim.SetBool("walk", false);
            myAnim.SetBool("run", false);
            myAnim.SetBool("sit", true);
            sittingTime -= Time.deltaTime;
            if (sittingTime <= 0)
            {
                myAnim.SetBool("sit", false);
                CubeFindTime = 5;
                sittingTime = 15;  
                sitting = false;
            }
        }

        // Still approaching. The slot is nulled so nobody else claims this chair.
        if (Vector3.Distance(transform.position, ChairCubeToMove.transform.position) > .2 && run == false)
        {
            SittingCube.GetComponent<ChairsScript>().Cubes[chairIndex] = null;
            CubeActiveCounter = 1;
            transform.LookAt(ChairCubeToMove.transform);
            if (!run)
            {
                transform.position = Vector3.MoveTowards(transform.position, ChairCubeToMove.transform.position, 1.5f * Time.deltaTime);
            }
        }


    }

    public void NotsitCheck()
    {
        // Searches only after CubeFindTime runs out, 2 s after start and 5 s after each sit, and
        // while no chair is held.
        CubeFindTime -= Time.deltaTime;
        if(CubeFindTime < 0 && CubeActiveCounter == 0){
        // There is no break, so if several free chairs lie within 5 units, the highest index wins.
        for (int i = 0; i < SittingCube.GetComponent<ChairsScript>().Cubes.Length; i++)
        {


                if (SittingCube.GetComponent<ChairsScript>().Cubes[i] != null && Vector3.Distance(transform.position, SittingCube.GetComponent<ChairsScript>().Cubes[i].transform.position) < 5)
                {
                    ChairCubeToMove = SittingCube.GetComponent<ChairsScript>().Cubes[i];
                    chairIndex = i;
                    sitting = true;
                }
            }
            
        }
    }

    public void PersonWalk()
    {
        if (walkType == 0)
        {
            WalkAcending();
        }
        if (walkType == 1)
        {
            WalkDecending();
        }
        if (walkType == 2)
        {
            WalkRandom();
        }
    }

    public void WalkAcending()
    {

        if (PointNumber < WayPoints.Length)
        {

            // Within 2 units counts as reached, so the index moves on before the person stands on
            // the waypoint.
            if (Vector3.Distance(this.transform.position, WayPoints[PointNumber].transform.position) < 2f && (counter == 0))
            {
                // With 4 waypoints, index 3 wraps to 0. WalkDecending mirrors this, wrapping 0 to
                // 3.
                if (PointNumber == WayPoints.Length - 1)
                {
                    PointNumber = 0;
                }
                else
                {
                    PointNumber++;
                }
                counter++;
            }
            if (this.transform.position != WayPoints[PointNumber].transform.position && sitting == false)
            {
                // A held chair goes back into its original slot once the person is more than 5
                // units from it.
                if (CubeActiveCounter == 1 && Vector3.Distance(transform.position, ChairCubeToMove.transform.position) > 5)
                {
                    SittingCube.GetComponent<ChairsScript>().Cubes[chairIndex] = ChairCubeToMove;
                    CubeActiveCounter = 0;
                }

                Movement();
                counter = 0;

            }
        }

    }


    public void WalkDecending()
    {

        if (PointNumber < WayPoints.Length)
        {

            if (Vector3.Distance(this.transform.position, WayPoints[PointNumber].transform.position) < 2f && (counter == 0))
            {
                if (PointNumber == 0)
                {
                    PointNumber = WayPoints.Length - 1;
                }
                else
                {
                    PointNumber--;
                }
                counter++;
            }
            if (this.transform.position != WayPoints[PointNumber].transform.position && sitting == false)
            {
                if (CubeActiveCounter == 1 && Vector3.Distance(transform.position, ChairCubeToMove.transform.position) > 5)
                {
                    SittingCube.GetComponent<ChairsScript>().Cubes[chairIndex] = ChairCubeToMove;
                    CubeActiveCounter = 0;
                }

                Movement();
                counter = 0;
            }
        }

    }
    public void WalkRandom()
    {

        if (PointNumber < WayPoints.Length)
        {
            if (Vector3.Distance(this.transform.position, WayPoints[PointNumber].transform.position) < 2f && (counter == 0))
            {
                // This may pick the current index again. In that case a new pick happens on a
                // later frame while still near.
                PointNumber = Random.Range(0, WayPoints.Length);
                counter++;
            }

            if (this.transform.position != WayPoints[PointNumber].transform.position && sitting == false)
            {
                if (CubeActiveCounter == 1 && Vector3.Distance(transform.position, ChairCubeToMove.transform.position) > 5)
                {
                    SittingCube.GetComponent<ChairsScript>().Cubes[chairIndex] = ChairCubeToMove;
                    CubeActiveCounter = 0;
                }

                Movement();
                counter = 0;
            }

        }

    }


    public void Movement()
    {

        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(new Vector3(transform.position.x, transform.position.y + .1f, transform.position.z), fwd * 20);

        // CrocHit is only set while running, and WalkOrRun clears it when running stops. The
        // person copies the Crocodile's heading once, then moves forward along it at 3.5 units/s.
        if (CrocHit)
        {
            if (rotateCounter == 0)
            {
                transform.localRotation = Crocodile.transform.rotation;
                rotateCounter++;
            }
            transform.Translate(Vector3.forward * 3.5f * Time.deltaTime);
        }

        if (!run)
        {
            myAnim.SetBool("sit", false);
            myAnim.SetBool("walk", true);
            myAnim.SetBool("run", false);
            transform.LookAt(WayPoints[PointNumber].transform);
            transform.position = Vector3.MoveTowards(transform.position, WayPoints[PointNumber].transform.position, 1.5f * Time.deltaTime);
        }

        if (run)
        {
            myAnim.SetBool("sit", false);
            myAnim.SetBool("walk", false);
            myAnim.SetBool("run", true);

            if (rotatePerson == false)
            {


                RaycastHit hit;


                // No maximum distance is passed, so a croc-tagged collider straight ahead counts
                // at any range.
                Physics.Raycast(new Vector3(transform.position.x, transform.position.y + .1f, transform.position.z), fwd * 20, out hit);

                if (hit.collider != null)
                {
                    if (hit.collider.tag == "croc")
                    {
                        rotateCounter = 0;
                        CrocHit = true;
                    }
                }
            }

            if (!CrocHit)
            {
                // Within 5 units of the target, rotatePerson is set. Only Start clears it, so the
                // raycast stops from then on.
                if (Vector3.Distance(transform.position, WayPoints[PointNumber].transform.position) <= 5f)
                {
                    rotatePerson = true;
                }


                transform.LookAt(WayPoints[PointNumber].transform);
                transform.position = Vector3.MoveTowards(transform.position, WayPoints[PointNumber].transform.position, 4.5f * Time.deltaTime);
            }
        }
    }

    public void WalkOrRun()
    {

        float dist = Vector3.Distance(this.transform.position, Crocodile.transform.position);
        // Running drops any sit. A held chair stays out of the list until the person is 5 units
        // from it.
        if (dist <= 15f)
        {
        myAnim.SetBool("sit", false);
        myAnim.SetBool("walk", false);
        myAnim.SetBool("run", true);
        sitting = false;
        run = true;
        }
        if (dist > 15f)
        {
        myAnim.SetBool("sit", false);
        myAnim.SetBool("run", false);
        myAnim.SetBool("walk", true);
        CrocHit = false;
        run = false;
        }
        

    }

    public void OnTriggerEnter( Collider col)
    {
        // A rotateCube trigger ends fleeing and stops the raycast, so the run heads for waypoints.
        if(col.gameObject.tag == "rotateCube"){
            rotatePerson = true;
            CrocHit = false;
        }

    }
}
