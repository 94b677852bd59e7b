using UnityEngine;

public class GroundFallControler : MonoBehaviour {

	public float _Gravity = 0.5f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Fall(){
		Destroy (gameObject);
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "ObstructFall"){
			Fall();
		}
		
	}
}
