using UnityEngine;

public class EnemyFallControler : MonoBehaviour {

	public float _Gravity = 0.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Fall(){
		gameObject.GetComponent<Rigidbody2D> ().gravityScale = _Gravity;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player"){
			Fall();
		}

	}

}
