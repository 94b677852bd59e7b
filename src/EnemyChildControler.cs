using UnityEngine;

public class EnemyChildControler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Ground"){
			transform.parent.gameObject.AddComponent<BoxCollider2D>();
		}
	}
}
