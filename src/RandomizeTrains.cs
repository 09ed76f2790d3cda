/*
 * At start, gives each of two train renderers a random texture from its own four-entry array.
 */
using UnityEngine;

public class RandomizeTrains : MonoBehaviour {

    public MeshRenderer[] Train;

    public Texture[] Train1 = new Texture[4];
    public Texture[] Train2 = new Texture[4];

	void Start () {

        // Integer Random.Range excludes its upper bound, so rnd is 0 to 3.
        int rnd = Random.Range(0, 4);
        // sharedMaterials edits the shared material asset, so every renderer using it changes too.
        Train[0].sharedMaterials[0].SetTexture("_MainTex", Train1[rnd]);
     

        rnd = Random.Range(0, 4);
        Train[1].sharedMaterials[0].SetTexture("_MainTex", Train2[rnd]);
	
	}
	
}
