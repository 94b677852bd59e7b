/*
 * While the game plays, the coin waits _TimeRotete seconds and then spins about its vertical axis
 * until its yaw lands just past 0 or 180 degrees, which restarts the wait. While the player's
 * _IsDefence flag is set, coins ahead of the player and inside the camera view are pulled toward
 * the player.
 */
using UnityEngine;

public class CoinControler : MonoBehaviour {
	private GameControler _GameControler;
	public float _TimeRotete = 2.0f;
	private float _timeCount;
    public float _Speed = 2.0f;
    private PlayerControler _PlayerControler;
    private GameObject _Player;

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
		_timeCount += Time.deltaTime;
		if (_timeCount > _TimeRotete)
        {
			transform.RotateAround(transform.position, -Vector3.down, 100 * Time.deltaTime);
			// Resetting near 0 or 180 degrees ends a spin after about a half turn, roughly 1.8 s
			// at 100 degrees per second.
			if ((transform.eulerAngles.y > 0 && transform.eulerAngles.y < 2) || 
			    (transform.eulerAngles.y > 180 && transform.eulerAngles.y < 182))
				_timeCount = 0;
		}

        if (_PlayerControler == null)
        {
            _PlayerControler = (PlayerControler)FindObjectOfType(typeof(PlayerControler));
            _Player = _PlayerControler.gameObject;
        }
        if (_PlayerControler._IsDefence)
        {
            Bounds bounds = OrthographicBounds(Camera.main);
            // Only coins less than 1 unit behind the player and at least 1 unit inside the right
            // edge of the view are attracted.
            if (transform.position.x > _Player.transform.position.x - 1)
            {
                if (transform.position.x < bounds.center.x + bounds.size.x / 2 - 1)
                {
                    transform.position = Vector2.MoveTowards(transform.position, _Player.transform.position, _Speed);
                }
            }
        }
	}
    /// <summary>
    /// View height is twice orthographicSize and width is height times the screen aspect; e.g. size
    /// 5 on 1280x768 gives 10 high by about 16.67 wide, centred on the camera.
    /// </summary>
    public Bounds OrthographicBounds(Camera camera)
    {
        float screenAspect = (float)Screen.width / Screen.height;
        float cameraHeight = camera.orthographicSize * 2;
        return new Bounds(
            camera.transform.position,
            new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
    }
}
