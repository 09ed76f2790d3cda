using UnityEngine;
using UnityEngine.UI;

public class NewUICoins : MonoBehaviour {

    Text text;

	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        // Refreshed every frame; it shows the gold balance as the coin count.
        text.text = Stats.Gold + "";
	}
}
