/*
 * Follows the player horizontally while the game plays. Each frame it steps toward a point 2.5
 * units ahead of the player's x, by at most _Speed units, keeping its own y and z.
 */
using UnityEngine;

public class CameraControler : MonoBehaviour {

	private GameObject _Player;
	private GameControler _GameControler;
	public float _Speed = 0.1f;

	// Use this for initialization
	void Start () {
        _GameControler = (GameControler)FindObjectOfType(typeof(GameControler));    
        
	}
	
	// Update is called once per frame
	void Update () {
        if (!_GameControler._IsPlay)
        {
            return;
        }
        // The player is spawned by GameControler.ReStart or SaveMe, so the tag lookup repeats
        // until it finds one.
        if (_Player == null)
        {
            _Player = GameObject.FindGameObjectWithTag("Player");
        }
		Move ();
	}

	private void Move(){
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(_Player.transform.position.x + 2.5f, transform.position.y, transform.position.z), _Speed);
	}
}
