/*
 * Holds the run state. _IsPlay gates the score, touch input and the background, camera and coin
 * controllers' Update. ReStart and SaveMe reset the camera, the map, a randomly chosen player
 * prefab and the three background panels, then set _IsPlay and reload the defence and revive
 * counts through LoadEnergy. Taps on the lower two thirds of the screen jump on the right half and
 * toggle rotation on the left, and the public Jump and Rotate do the same for buttons. UseDefence
 * and SaveMe spend stored items and write the new counts back to prefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControler : MonoBehaviour
{
    public GameObject _Tuto;
    public Sprite[] _ListSpriteButtom;
    public Image[] _ListImage;
    public Transform[] _ListBackground;
    public GameObject[] _Player;
    private PlayerControler _PlayerControler;

    public GameObject CameraMain;
    public GameObject _Tutorial;
    private UIManager _UIManager;
    public Text _lbScore;
	public int _Score;
    public Text _lbCoin;
    public int _Coin;
    /// <summary>
    /// Read every frame by the other controllers, so setting it false freezes scrolling, camera
    /// following and coin movement.
    /// </summary>
    public bool _IsPlay;
    private BackgoundSoundControler sound;
    /// <summary>
    /// Set only by LoadEnergy and UseDefence, so it stays 0 until a run loads the saved value.
    /// </summary>
    private int _DefenceNum;
    public int _AriseNum;
    public Text _lbDefenceNum;
    public Text _lbAriseNum;

    // Use this for initialization
    void Start()
    {
        _UIManager = (UIManager)FindObjectOfType(typeof(UIManager));
        sound = (BackgoundSoundControler)FindObjectOfType(typeof(BackgoundSoundControler));
    }
    void FixedUpdate(){
        if (!_IsPlay)
        {
            return;
        }
        // The score grows per physics step, not per rendered frame; at the default 0.02 s step
        // that is 50 points a second, or 100 while rotating.
        UpdateScore();
    }
    // Update is called once per frame
    void Update()
    {

        // Checked before the _IsPlay gate, so Escape (the Android back key) quits even while
        // paused.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        if (!_IsPlay)
        {
            return;
        }
        TouchToScreen();

    }
    void UpdateScore()
    {
        // _PlayerControler is assigned only in ReStart and SaveMe, so _IsPlay must not become true
        // before one of them runs.
        if (!_PlayerControler._IsRotate)
        {
            _Score+=1;
			_lbScore.text = "Score: " + _Score;
        }
        else
        {
            _Score+=2;
			_lbScore.text = "Score: " + _Score;
        }
    }
    void TouchToScreen()
    {
        if (Input.GetMouseButtonDown(0))
        {
			// Integer arithmetic: on a 768 px high screen, taps with y above 512 are ignored.
			if (Input.mousePosition.y > Screen.height * 2 / 3){
				return;
			}
            if (Input.mousePosition.x > Screen.width / 2)
            {
                if (_Tuto.activeSelf)
                {
                    _Tuto.SetActive(false);
                }
                _PlayerControler.Jump();
            }
            else
            {
                if (_Tuto.activeSelf)
                {
                    _Tuto.SetActive(false);
                }
                if (_PlayerControler._IsRotate)
                {
                    _PlayerControler._IsRotate = false;
                }
                else
                {
                    _PlayerControler._IsRotate = true;
                }
            }
        }
    }
    public void Jump()
    {
        if (_Tuto.activeSelf)
        {
            _Tuto.SetActive(false);
        }
        _PlayerControler.Jump();
    }
    public void Rotate()
    {
        if (_Tuto.activeSelf)
        {
            _Tuto.SetActive(false);
        }
        if (_PlayerControler._IsRotate)
        {
            _PlayerControler._IsRotate = false;
        }
        else
        {
            _PlayerControler._IsRotate = true;
        }
    }
    public void ReStart()
    {
        AdsControler.RequesInterstitial_Android();
        CameraMain.SetActive(true);
        _Tutorial.SetActive(false);
		_Score = 0;
		_lbScore.text = "Score: 0";
        _Coin = 0;
        _lbCoin.text = "0";
        Camera.main.transform.position = new Vector3(0, Camera.main.transform.position.y, Camera.main.transform.position.z);
        MapManager mapManager = (MapManager)FindObjectOfType(typeof(MapManager));
        mapManager.InitMapStartGame();
        // The int overload excludes the maximum, so any prefab index from 0 to Length - 1 can be
        // chosen.
        int num = Random.Range(0, _Player.Length);
        Instantiate(_Player[num], new Vector3(0f, -2f, 0f), Quaternion.identity);
        // Picks up the newly spawned player, which UpdateScore, TouchToScreen, Pause and
        // UseDefence depend on.
        _PlayerControler = (PlayerControler)FindObjectOfType(typeof(PlayerControler));
        
        // Lays the three panels out at 0, 1 and 2 widths, as BackgroundControler.Start does, so
        // looping restarts from a known layout; _ListBackground needs at least three entries.
        float widthOfBGObject = _ListBackground[0].gameObject.GetComponent<BoxCollider2D>().size.x * _ListBackground[0].localScale.x;
        Vector3 pos = new Vector3(0 * widthOfBGObject, 0, 0);
        Vector3 pos2 = new Vector3(1 * widthOfBGObject, 0, 0);
        Vector3 pos3 = new Vector3(2 * widthOfBGObject, 0, 0);
        _ListBackground[0].position = pos;
        _ListBackground[1].position = pos2;
        _ListBackground[2].position = pos3;
        _UIManager.HidePopupGameOver();
        _UIManager.HidePopupStartGame();
        _UIManager.HidePopupSaveMe();
        _IsPlay = true;
        sound.PlayEffectSound(0, true);
        LoadEnergy();
    }
    /// <summary>
    /// With no revives left it opens the shop and leaves the game stopped. Otherwise it spends one
    /// and rebuilds the run as ReStart does, but keeps the score and coins, requests no ad and
    /// leaves the game-over popup as it is.
    /// </summary>
    public void SaveMe()
    {
        if (_AriseNum <= 0)
        {
            _UIManager.ShowPopupShop();
            return;
        }
        _AriseNum--;
        // Stored as text, and LoadEnergy parses it back.
        ReadWriteFileText.SaveStringToPrefab(Data.linkArise, _AriseNum + "");
        CameraMain.SetActive(true);
        _Tutorial.SetActive(false);
        Camera.main.transform.position = new Vector3(0, Camera.main.transform.position.y, Camera.main.transform.position.z);
        MapManager mapManager = (MapManager)FindObjectOfType(typeof(MapManager));
        mapManager.InitMapStartGame();
        int num = Random.Range(0, _Player.Length);
        Instantiate(_Player[num], new Vector3(0f, -2f, 0f), Quaternion.identity);
        _PlayerControler = (PlayerControler)FindObjectOfType(typeof(PlayerControler));

        float widthOfBGObject = _ListBackground[0].gameObject.GetComponent<BoxCollider2D>().size.x * _ListBackground[0].localScale.x;
        Vector3 pos = new Vector3(0 * widthOfBGObject, 0, 0);
        Vector3 pos2 = new Vector3(1 * widthOfBGObject, 0, 0);
        Vector3 pos3 = new Vector3(2 * widthOfBGObject, 0, 0);
        _ListBackground[0].position = pos;
        _ListBackground[1].position = pos2;
        _ListBackground[2].position = pos3;
        _UIManager.HidePopupSaveMe();
        _UIManager.HidePopupStartGame();
        _IsPlay = true;
        sound.PlayEffectSound(0, true);
        LoadEnergy();
    }
    /// <summary>
    /// Ignored once the player has died; sprite 1 marks the paused state and sprite 0 the playing
    /// state.
    /// </summary>
    public void Pause()
    {
        if (_PlayerControler._IsDie)
        {
            return;
        }
        if (_IsPlay)
        {
            _ListImage[0].sprite = _ListSpriteButtom[1];

            _IsPlay = false;

            sound.StopEffectSound();
        }
        else
        {
            _IsPlay = true;
            _ListImage[0].sprite = _ListSpriteButtom[0];
            sound.PlayEffectSound(0, true);
            // Resuming also reloads the item counts from prefs into the fields and labels.
            LoadEnergy();
        }
    }
    /// <summary>
    /// Only pauses and never resumes, so a popup cannot accidentally restart play.
    /// </summary>
    public void PauseWhenShowPopup()
    {
        if (_PlayerControler._IsDie)
        {
            return;
        }

        _ListImage[0].sprite = _ListSpriteButtom[1];

        _IsPlay = false;

        sound.StopEffectSound();
    }
    public void UseDefence()
    {
        // Does nothing while a defence is already active or when none are left, so one use is
        // never wasted.
        if (_PlayerControler._IsDefence)
        {
            return;
        }
        if (_DefenceNum <= 0)
        {
            return;
        }
        _DefenceNum--;
        _lbDefenceNum.text = _DefenceNum + "";
        _PlayerControler.Defence();
        ReadWriteFileText.SaveStringToPrefab(Data.linkDefence, _DefenceNum + "");
    }
    public void LoadEnergy()
    {
        // An empty string means nothing was saved, so the field keeps its current value; a
        // non-numeric value would make int.Parse throw.
        string saveDefence = ReadWriteFileText.GetStringFromPrefab(Data.linkDefence);
        if (saveDefence != string.Empty)
        {
            _DefenceNum = int.Parse(saveDefence);
        }

        string saveArise = ReadWriteFileText.GetStringFromPrefab(Data.linkArise);
        if (saveArise != string.Empty)
        {
            _AriseNum = int.Parse(saveArise);
        }

        _lbAriseNum.text = _AriseNum + "";
        _lbDefenceNum.text = _DefenceNum + "";
    }
    /// <summary>
    /// A zero-length raycast at the pointer's world position returns the collider under it, or null
    /// when there is none; z 10 is the depth passed to ScreenToWorldPoint.
    /// </summary>
    public GameObject GetGameObjectAtPossition()
    {
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10)), Vector2.zero);
        if (hit.collider != null)
        {
            return hit.collider.gameObject;
        }
        return null;
    }
    public void Exit()
    {
        Application.Quit();
    }
}
