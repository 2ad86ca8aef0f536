using UnityEngine;

/// <summary>
/// Spawns one random male or female pedestrian at each position and places the crocodile at its
/// start.
/// </summary>
public class ClothMaterial : MonoBehaviour {

    public GameObject Crocodile;
    public GameObject CrocodilePosition;

    public Material[] MaleMaterial;
    public Material[] FemaleMaterial;

    public GameObject[] Persons;
    public GameObject[] positions;

    public RuntimeAnimatorController[] Animators;

    public Material[] maleMat;

    public Material maleHead;
    public Material Body;
    public Material maleEye;
    public Material Hair;
	// Use this for initialization

    void Awake()
    {
        // Awake runs before any Start, so the crocodile is in place before pedestrians first
        // measure their distance to it.
        CrocodilePosition.transform.rotation = CrocodilePosition.transform.localRotation;
        Crocodile.transform.position = CrocodilePosition.transform.position;

    }
	void Start () {

        for (int i = 0; i < positions.Length; i++)
        {
            // The int Range excludes its max, so 0 is male and 1 is female.
            int personType = Random.Range(0, 2);

            GameObject person = Instantiate(Persons[personType].gameObject, positions[i].transform.position, positions[i].transform.localRotation);
            if (personType == 0)
            {
                maleMat = person.GetComponentInChildren<SkinnedMeshRenderer>().materials;
                // The male mesh needs at least four material slots: head, body, eye, hair.
                maleMat[0] = maleHead;//selects the male head material as it is always same and does not at any time vary.
                maleMat[1] = MaleMaterial[Random.Range(0, MaleMaterial.Length)];//chooses the male cloth material for the body completely at random
                maleMat[2] = maleEye;//selects the male eee material as it is always same and does not at any time vary.
                maleMat[3] = Hair;//selects the hair material.

                person.GetComponentInChildren<SkinnedMeshRenderer>().materials = maleMat;
                // Animators needs at least positions.Length + 2 entries.
                person.GetComponent<Animator>().runtimeAnimatorController = Animators[i + 2];//Male Animation instantiated as well.
            }
            if (personType == 1)
            {
                person.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial = FemaleMaterial[Random.Range(0, FemaleMaterial.Length)];//chooses a random material for female.
                person.GetComponent<Animator>().runtimeAnimatorController = Animators[i + 2];//Animation for female.
            }

        }
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
