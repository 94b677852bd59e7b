/*
 * Shows and hides the popups in _ListPanel: 0 is game over, 1 is start, 2 is save-me and 3 is
 * shop. Game over and save-me appear after a 1.7 s coroutine delay. Opening the shop pauses
 * GameControler, and closing it calls LoadEnergy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
	public GameObject[] _ListPanel;
	public Text[] _ListTextOver;
	private GameControler _GameControler;

	public void ShowPopupGameOver(){
		StartCoroutine(WaitShowPopupGameOver());
	}
	
	IEnumerator WaitShowPopupGameOver(){
		yield return new WaitForSeconds(1.7f);
		// The player and its effect are destroyed only after the delay, so the falling pieces stay
		// visible until the popup appears.
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Destroy(player);
		GameObject effect = GameObject.FindGameObjectWithTag("Effect");
		Destroy(effect);
		_ListPanel[0].SetActive(true);	
		
		HidePopupSaveMe();
		_GameControler=FindObjectOfType<GameControler>();
		_ListTextOver[1].text=_GameControler._Score+"";
		// When no best score is saved, the current score becomes the best; otherwise the larger of
		// the two is shown and saved, e.g. saved 40 and scored 55 saves 55.
		if(ReadWriteFileText.GetStringFromPrefab(Data.linkScore)!=string.Empty){
			int bestScore=int.Parse(ReadWriteFileText.GetStringFromPrefab(Data.linkScore));
			if(bestScore<_GameControler._Score){
				bestScore=_GameControler._Score;
			}
			_ListTextOver[0].text=bestScore+"";
			ReadWriteFileText.SaveStringToPrefab(Data.linkScore,bestScore+"");
		}else{
			_ListTextOver[0].text=_GameControler._Score+"";
			ReadWriteFileText.SaveStringToPrefab(Data.linkScore,_GameControler._Score+"");
		}
	}
	
	public void HidePopupGameOver(){
		_ListPanel[0].SetActive(false);
	}
	
	public void ShowPopupSaveMe(){
		StartCoroutine(WaitShowPopupSaveMe());
	}
	
	IEnumerator WaitShowPopupSaveMe(){
		yield return new WaitForSeconds(1.7f);		
		_ListPanel[2].SetActive(true);
		_GameControler=FindObjectOfType<GameControler>();
		_ListTextOver[2].text=_GameControler._AriseNum+"";
	}
	
	public void HidePopupSaveMe(){
		_ListPanel[2].SetActive(false);
	}
	
	public void HidePopupStartGame(){
		_ListPanel[1].SetActive(false);
	}
	
	public void ShowPopupShop(){
		_GameControler=FindObjectOfType<GameControler>();
		_GameControler.PauseWhenShowPopup();
		_ListPanel[3].SetActive(true);
		ShopManager shopManager=FindObjectOfType<ShopManager>();
		shopManager.ShowData();
	}
	
	public void HidePopupShop(){
		_GameControler=FindObjectOfType<GameControler>();
		_GameControler.LoadEnergy();
		_ListPanel[3].SetActive(false);
	}
}
