/*
 * Scrolls one background panel left while the game plays. When it touches the object named
 * BGLooper, it jumps ahead by numBGPanels widths so the panels keep tiling.
 */
using UnityEngine;

public class BackgroundControler : MonoBehaviour {

	private GameControler _GameControler;
	public int _Index;
	public float _Speed = 2.0f;
	public int numBGPanels = 3;
	public bool _SetPos = true;
	
	// Use this for initialization
	void Start () {
		numBGPanels = 3;
		// Panel width is collider width times x scale, and _Index sets the start; e.g. width 20
		// puts panels 0, 1 and 2 at x 0, 20 and 40.
		float widthOfBGObject = ((BoxCollider2D) collider2D).size.x * transform.localScale.x;
		Vector3 pos = new Vector3 (_Index * widthOfBGObject,0,0);
		transform.position = pos;
        _GameControler = (GameControler)FindObjectOfType(typeof(GameControler));
	}
	
	// Update is called once per frame
	void Update () {
        if (!_GameControler._IsPlay)
        {
            return;
        }
		transform.Translate (Vector3.left * _Speed * Time.deltaTime);
	}

	void OnTriggerEnter2D(Collider2D collider) {  
		if(collider.name == "BGLooper"){
			float widthOfBGObject = ((BoxCollider2D) collider2D).size.x * transform.localScale.x;
			Vector3 pos = transform.position;
			// With width 20 and three panels, a panel at x -20 moves to 40, one width past the
			// last of the others.
			pos.x += widthOfBGObject * numBGPanels;
			transform.position = pos;
		}
	}
}
