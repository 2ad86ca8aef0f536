/*
 * Drives a player-controlled crocodile each frame: it searches for prey by raycasting, drains and
 * refills the health and sprint bars, moves and turns from the cross-platform Vertical and
 * Horizontal axes, and runs a lunge-and-eat sequence once AttackPersonButton sets AttackNow.
 * Target is the shared state that links these steps: Raycasting fills it only while it is empty,
 * and Attacking clears it beyond 4.5 units or destroys it after eating. MovementType toggles
 * between walking and running, and collisions with water switch the swimming animation on and off.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class CrocodileControl : MonoBehaviour
{

	private Animator myAnimator;
	public GameObject myCube;
	public GameObject Target;
	/// <summary>
	/// Models shown in the jaws while eating; the one used is picked by having the same GameObject
	/// name as the prey.
	/// </summary>
	public GameObject[] MouthPersons;
	public bool swimming;
	public bool AttackNow;
	/// <summary>
	/// 0 selects walking (speed factor 2, turn factor 3) and 1 selects running (5 and 5); it also
	/// decides whether the sprint bar refills or drains.
	/// </summary>
	public int moveCounter;
	public int moveType;
	/// <summary>
	/// Seconds left in the current bite; it counts down only while within 1.5 units of the prey and
	/// is reset to 3 after each kill.
	/// </summary>
	public float eatingTime;
	public LayerMask myLayerMask;
	private float deadtime = 2f;
	public Image myHealthBar;
	public Image mySprintBar;

	// Use this for initialization
	void Start () {
		myHealthBar.fillAmount = 1f;
		mySprintBar.fillAmount = 1f;
		AttackNow = false;
		swimming = false;
		moveCounter = 0;
		eatingTime = 3f;
		moveType = 1;
		myAnimator = this.GetComponent <Animator> ();
	
	}
	
	// Update is called once per frame
	void Update () {
		// Order matters: Raycasting may assign Target before Attacking checks it, and Attacking
		// writes zero to the input axes before the movement checks below read them in the same
		// frame.
		Raycasting ();
		Heath ();
		Attacking ();
		// Input up to 0.1 resets the animator to idle at normal speed; at 0.05, for example, the
		// forward branch below still runs and sets walk again with animator speed 0.05.
		if (CrossPlatformInputManager.GetAxis ("Vertical") <= 0.1)
		{
			myAnimator.speed = 1;
			myAnimator.SetBool ("walk", false);
			myAnimator.SetBool ("run", false);
		}
		if (CrossPlatformInputManager.GetAxis ("Vertical") > 0f && myHealthBar.fillAmount > 0.01) {
			MovementForward ();
		}		
		if (CrossPlatformInputManager.GetAxis ("Vertical") < 0f && myHealthBar.fillAmount > 0.01) {
			MovementBackwards ();
		}	
	}

	/// <summary>
	/// Health lives directly in the bar's fillAmount, so amount is a fraction of full health; 0.25
	/// removes a quarter.
	/// </summary>
	public void TakeDamage(float amount)
	{
		myHealthBar.fillAmount -= amount;
	}

	public void Heath()
	{
		// Below 0.01 health the death animation plays and the game is flagged over; Update also
		// stops accepting movement at this threshold.
		if (myHealthBar.fillAmount < 0.01)
		{
			myAnimator.SetBool ("death", true);
			deadtime -= Time.deltaTime;
			GamePlayPanel.GameOver = true;
		}
		// Outside an attack, health drains 0.01 per second, so a full bar empties in about 100
		// seconds; the sprint bar refills at that rate while walking and drains while running with
		// vertical input.
		if (!AttackNow)
		{
			myHealthBar.fillAmount -= 0.01f * Time.deltaTime;
			if (moveCounter == 0)
				mySprintBar.fillAmount += 0.01f * Time.deltaTime;
			if (moveCounter == 1 && CrossPlatformInputManager.GetAxis ("Vertical") != 0)
				mySprintBar.fillAmount -= 0.01f * Time.deltaTime;
		}
	}

	public void MovementBackwards(){
		if (moveCounter == 0) {
			if (swimming) {
				myAnimator.SetBool ("swim", true);
				myAnimator.SetBool ("walk", false);
				myAnimator.SetBool ("run", false);
			} else {
				myAnimator.SetBool ("swim", false);
				myAnimator.SetBool ("walk", true);
				myAnimator.SetBool ("run", false);
			}
			float Horizontal = CrossPlatformInputManager.GetAxis ("Horizontal");  
			// The absolute value keeps the animator speed positive, and Vector3.back supplies the
			// direction; Vertical -0.5 while walking gives speed 0.5, a turn of Horizontal times
			// 1.5 degrees per frame and 1 unit per second backward.
			myAnimator.speed = Mathf.Abs (CrossPlatformInputManager.GetAxis ("Vertical"));
			transform.Rotate (0f, Horizontal * 3f * myAnimator.speed, 0f);
			transform.Translate (Vector3.back * 2f * myAnimator.speed * Time.deltaTime);
		}
		if (moveCounter == 1) {
			if (swimming) {
				myAnimator.SetBool ("swim", true);
				myAnimator.SetBool ("walk", false);
				myAnimator.SetBool ("run", false);
			} else {
				myAnimator.SetBool ("swim", false);
				myAnimator.SetBool ("walk", false);
				myAnimator.SetBool ("run", true);
			}
			float Horizontal = CrossPlatformInputManager.GetAxis ("Horizontal");  
			myAnimator.speed = Mathf.Abs (CrossPlatformInputManager.GetAxis ("Vertical"));
			transform.Rotate (0f, Horizontal * 5f * myAnimator.speed, 0f);
			transform.Translate (Vector3.back * 5f * myAnimator.speed * Time.deltaTime);
		}
	}
	public void MovementForward(){
		if (moveCounter == 0) {
			if (swimming) {
				myAnimator.SetBool ("swim", true);
				myAnimator.SetBool ("walk", false);
				myAnimator.SetBool ("run", false);
			} else {
				myAnimator.SetBool ("swim", false);
				myAnimator.SetBool ("walk", true);
				myAnimator.SetBool ("run", false);
			}
			float Horizontal = CrossPlatformInputManager.GetAxis ("Horizontal");  
			// Vertical is already positive here, so it is used as-is for animator speed, which
			// also scales turning and travel.
			myAnimator.speed = CrossPlatformInputManager.GetAxis ("Vertical");
			transform.Rotate (0f, Horizontal * 3f * myAnimator.speed, 0f);
			transform.Translate (Vector3.forward * myAnimator.speed *2f * Time.deltaTime);
		}
		if (moveCounter == 1) {
			if (swimming) {
				myAnimator.SetBool ("swim", true);
				myAnimator.SetBool ("walk", false);
				myAnimator.SetBool ("run", false);
			} else {
				myAnimator.SetBool ("swim", false);
				myAnimator.SetBool ("walk", false);
				myAnimator.SetBool ("run", true);
			}
			float Horizontal = CrossPlatformInputManager.GetAxis ("Horizontal");  
			myAnimator.speed = CrossPlatformInputManager.GetAxis ("Vertical");
			transform.Rotate (0f, Horizontal * 5f * myAnimator.speed, 0f);
			transform.Translate (Vector3.forward * myAnimator.speed * 5f * Time.deltaTime);
		}
	}
	public void MovementType(){
		// Each call flips between running (moveCounter 1) and walking (moveCounter 0), and
		// moveType records which mode comes next.
		if (moveType == 1) {
			moveCounter = 1;
			moveType = 0;
		} else {
			moveCounter = 0;
			moveType = 1;
		}
	}

	public void Raycasting(){
		Vector3 Forward = transform.TransformDirection (Vector3.forward);
		Vector3 Left = transform.TransformDirection (Vector3.left);
		Vector3 Right = transform.TransformDirection (Vector3.right);
		// Diagonals are not normalized; only their direction affects the raycasts, and maxDistance
		// caps every ray at 10 units.
		Vector3 Diagonal1 = transform.TransformDirection(new Vector3(-5, 0, 2));
		Vector3 Diagonal2 = transform.TransformDirection(new Vector3(-10, 0, 10));
		Vector3 Diagonal3 = transform.TransformDirection(new Vector3(-5, 0, 10));
		Vector3 Diagonal4 = transform.TransformDirection(new Vector3(2, 0, 5));
		Vector3 Diagonal5 = transform.TransformDirection(new Vector3(10, 0, 10));
		Vector3 Diagonal6 = transform.TransformDirection(new Vector3(5, 0, 2));


		// Scanning happens only while no prey is held; each later ray that hits overwrites Target,
		// so the last hit in this order wins.
		if (Target == null) {

			RaycastHit hit;

			if (Physics.Raycast (myCube.transform.position, Forward * 20, out hit, 10, myLayerMask)) {
				Target = hit.transform.gameObject;
			}	
			if (Physics.Raycast (myCube.transform.position, Left * 20, out hit, 10, myLayerMask)) {
				Target = hit.transform.gameObject;
			}	
			if (Physics.Raycast (myCube.transform.position, Right * 20, out hit, 10, myLayerMask)) {
				Target = hit.transform.gameObject;
			}	
			if (Physics.Raycast (myCube.transform.position, Diagonal1 * 20, out hit, 10, myLayerMask)) {
				Target = hit.transform.gameObject;
			}	
			if (Physics.Raycast (myCube.transform.position, Diagonal2 * 20, out hit, 10, myLayerMask)) {
				Target = hit.transform.gameObject;
			}	
			if (Physics.Raycast (myCube.transform.position, Diagonal3 * 20, out hit, 10, myLayerMask)) {
				Target = hit.transform.gameObject;
			}	
			if (Physics.Raycast (myCube.transform.position, Diagonal4 * 20, out hit, 10, myLayerMask)) {
				Target = hit.transform.gameObject;
			}	
			if (Physics.Raycast (myCube.transform.position, Diagonal5 * 20, out hit, 10, myLayerMask)) {
				Target = hit.transform.gameObject;
			}	
			if (Physics.Raycast (myCube.transform.position, Diagonal6 * 20, out hit, 10, myLayerMask)) {
				Target = hit.transform.gameObject;
			}	
			//Debug Rays
			Debug.DrawRay (myCube.transform.position, Forward * 10);
			Debug.DrawRay (myCube.transform.position, Left * 10);
			Debug.DrawRay (myCube.transform.position, Right * 10);
			// Debug scales only shorten the drawn lines; e.g. Diagonal1 has length about 5.4, so
			// 1.8 draws roughly 9.7 units.
			Debug.DrawRay (myCube.transform.position, Diagonal1 * 1.8f);
			Debug.DrawRay (myCube.transform.position, Diagonal2 * 0.7f);
			Debug.DrawRay (myCube.transform.position, Diagonal3 * 0.9f);
			Debug.DrawRay (myCube.transform.position, Diagonal4 * 1.8f);
			Debug.DrawRay (myCube.transform.position, Diagonal5 * 0.7f);
			Debug.DrawRay (myCube.transform.position, Diagonal6 * 1.8f);
		}
	}

	public void Attacking(){
		// Prey farther than 4.5 units is released and any attack is cancelled, which lets
		// Raycasting search again next frame.
		if (Target != null && Vector3.Distance (transform.position,Target.transform.position) > 4.5) {
			Target = null;			
			AttackNow = false;
		}
		if (AttackNow == true && Target!=null) {

			// Player steering is zeroed during the attack so the lunge below controls the
			// position.
			CrossPlatformInputManager.SetAxis ("Horizontal", 0);
			CrossPlatformInputManager.SetAxis ("Vertical", 0);

			// The crocodile lunges at 15 units per second and the prey's run animation stops; the
			// next check runs in the same frame, so eating can start on the frame the gap closes.
			if (Vector3.Distance (transform.position, Target.transform.position) > 1.5f) {
				Target.GetComponent<Animator> ().SetBool ("run", false);
				transform.LookAt (Target.transform);
				transform.position = Vector3.MoveTowards (transform.position, Target.transform.position, 15f* Time.deltaTime);
			} 
			if (Vector3.Distance (transform.position, Target.transform.position) <= 1.5) {
				// The prey is hidden and the matching jaw model is shown with its look; for the
				// name checked below, all materials are copied, otherwise only the shared
				// material.
				foreach (GameObject MouthPerson in MouthPersons) {
					if (Target.transform.name == MouthPerson.transform.name) {
						myAnimator.SetBool ("biteLow", true);
						Target.gameObject.SetActive (false);
						if (Target.transform.name == "Civilian_Father(Clone)") {
							MouthPerson.GetComponentInChildren <SkinnedMeshRenderer> ().materials = Target.GetComponentInChildren <SkinnedMeshRenderer> ().materials ;
						} else {
							MouthPerson.GetComponentInChildren <SkinnedMeshRenderer> ().sharedMaterial = Target.GetComponentInChildren <SkinnedMeshRenderer> ().sharedMaterial ;
						}
						MouthPerson.SetActive (true);
					}
				}			
				eatingTime -= Time.deltaTime;
				// After 3 seconds in range the bite ends: health gains 0.5 (fillAmount stays
				// within 0 to 1, so 0.7 becomes 1), the jaw models hide, the kill counter rises
				// and the prey is destroyed.
				if (eatingTime <= 0) {
					myAnimator.SetBool ("biteLow", false);
					AttackNow = false;
					myHealthBar.fillAmount += 0.5f;
					foreach (GameObject MouthPerson in MouthPersons) {
						MouthPerson.SetActive (false);
					}
					GamePlayPanel.animalsToKill++;
					Destroy (Target.gameObject);			
					eatingTime = 3f;
				}
			}

		}
	}

	public void AttackPersonButton()
	{
		// This requires prey within 3.5 units, inside the 4.5 release radius, so an accepted
		// attack is not dropped on the next frame.
		if (Target != null && Vector3.Distance(Target.transform.position, transform.position) < 3.5)
		{
			AttackNow = true;
			myAnimator.SetBool("walkBite", true);
		}
	}

	public void OnCollisionEnter (Collision col) {
		// Swimming changes only which animation the movement methods choose, not the speed.
		if (col.gameObject.tag == "water") {
			swimming = true;
		}
	}

	public void OnCollisionExit (Collision col) {
		if (col.gameObject.tag == "water") {
			swimming = false;
		}

	}
}
