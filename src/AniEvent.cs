/*
 * Runs the tutorial animation through the Animator's StartTuto bool, swapping the start panel and
 * the tutorial panel, and counts a demo score on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class AniEvent : MonoBehaviour
{
	public GameObject _PanelStartGame;
	public GameObject _Tuto;
	public Text lbScore;
	
	bool _StartTuto;
	int _score=0;
	void Start () {
	StartGame();
	}
	
	
	/// <summary>
	/// The score adds one per rendered frame while _StartTuto is set, so its rate follows the frame
	/// rate.
	/// </summary>
	void Update () {
	if(_StartTuto){
	_score++;
	lbScore.text="Score: "+_score;
	}
	}
	
	
	bool CheckTuto(){
		if(ReadWriteFileText.GetStringFromPrefab(Data.linkTuto)==string.Empty){
			ReadWriteFileText.SaveStringToPrefab(Data.linkTuto,"tuto");
			return true;
		}
		return false;
	}
	public void StartGame(){
		_StartTuto=true;
		_PanelStartGame.SetActive(false);
		_Tuto.SetActive(true);
		Animator ani = gameObject.GetComponent<Animator>();
		ani.SetBool("StartTuto",true);
	}
	
	/// <summary>
	/// Stops and resets the demo score and puts the start panel back in place of the tutorial.
	/// </summary>
	public void HideTuto(){
		_score=0;
		_StartTuto=false;
		Animator ani = gameObject.GetComponent<Animator>();
		ani.SetBool("StartTuto",false);
		_PanelStartGame.SetActive(true);
		_Tuto.SetActive(false);
	}
	
}
