/*
 * Shop state is read from and written back to saved values. ShowData loads the shield, revive and
 * coin counts into the labels and picks each buy button's sprite by whether the coins reach its
 * price. BuyDefence, BuyArise and BuyPayer check the price, save the new counts, then call
 * ShowData to refresh. ChooseShop switches between the two shop pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
	public Sprite[] _ListSprite;
	public Image[] _ListImageButton;
	public Text[] _ListText;
	public GameObject[] _ListShop;
	
	/// <summary>
	/// These are floats but parsed from ints, and an empty saved value keeps the previous number,
	/// which is zero the first time.
	/// </summary>
	private float _numDefence;
	private float _numArise;
	private float _numCoin;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void ShowData(){
		if(ReadWriteFileText.GetStringFromPrefab(Data.linkDefence)!=string.Empty){
			_numDefence=int.Parse(ReadWriteFileText.GetStringFromPrefab(Data.linkDefence));
		}
		_ListText[0].text=_numDefence+"";
		
		if(ReadWriteFileText.GetStringFromPrefab(Data.linkArise)!=string.Empty){
			_numArise=int.Parse(ReadWriteFileText.GetStringFromPrefab(Data.linkArise));
		}
		_ListText[1].text=_numArise+"";
		
		if(ReadWriteFileText.GetStringFromPrefab(Data.linkCoin)!=string.Empty){
			_numCoin=int.Parse(ReadWriteFileText.GetStringFromPrefab(Data.linkCoin));
		}
		_ListText[2].text=_numCoin+"";
		
		
		// Button thresholds match the prices: index 0 shield 50, index 1 revive 200, indexes 2 to
		// 5 characters 50, 200, 500 and 1000. With 300 coins, buttons 0 to 3 get _ListSprite[0]
		// and buttons 4 and 5 get _ListSprite[1].
		if(_numCoin>=50){
			_ListImageButton[0].sprite=_ListSprite[0];
		}else{
			_ListImageButton[0].sprite=_ListSprite[1];
		}
		
		if(_numCoin>=200){
			_ListImageButton[1].sprite=_ListSprite[0];
		}else{
			_ListImageButton[1].sprite=_ListSprite[1];
		}
		
		if(_numCoin>=50){
			_ListImageButton[2].sprite=_ListSprite[0];
		}else{
			_ListImageButton[2].sprite=_ListSprite[1];
		}
		
		if(_numCoin>=200){
			_ListImageButton[3].sprite=_ListSprite[0];
		}else{
			_ListImageButton[3].sprite=_ListSprite[1];
		}
		
		if(_numCoin>=500){
			_ListImageButton[4].sprite=_ListSprite[0];
		}else{
			_ListImageButton[4].sprite=_ListSprite[1];
		}
		
		if(_numCoin>=1000){
			_ListImageButton[5].sprite=_ListSprite[0];
		}else{
			_ListImageButton[5].sprite=_ListSprite[1];
		}
		
	}
	
	public void BuyDefence(){
		if(_numCoin<50)
			return;
		_numDefence++;
		ReadWriteFileText.SaveStringToPrefab(Data.linkDefence,_numDefence+"");
		_numCoin-=50;
		ReadWriteFileText.SaveStringToPrefab(Data.linkCoin,_numCoin+"");
		ShowData();
	}
	
	public void BuyArise(){
		if(_numCoin<200)
			return;
		_numArise++;
		ReadWriteFileText.SaveStringToPrefab(Data.linkArise,_numArise+"");
		_numCoin-=200;
		ReadWriteFileText.SaveStringToPrefab(Data.linkCoin,_numCoin+"");
		ShowData();
	}
	
	/// <summary>
	/// Only indexes 1 to 4 buy anything; any other index skips the switch and just saves the
	/// unchanged coin count again. A purchase stores the index as the saved player.
	/// </summary>
	public	void BuyPayer(int index){
		switch(index){
			case 1:
			if(_numCoin<50)
			return;			
				ReadWriteFileText.SaveStringToPrefab(Data.linkPlayer,"1");
				_numCoin-=50;
				break;
			case 2:
			if(_numCoin<200)
			return;			
				ReadWriteFileText.SaveStringToPrefab(Data.linkPlayer,"2");
				_numCoin-=200;
				break;
			case 3:
			if(_numCoin<500)
			return;			
				ReadWriteFileText.SaveStringToPrefab(Data.linkPlayer,"3");
				_numCoin-=500;
				break;
			case 4:
			if(_numCoin<1000)
			return;			
				ReadWriteFileText.SaveStringToPrefab(Data.linkPlayer,"4");
				_numCoin-=1000;
				break;
		}
		
		ReadWriteFileText.SaveStringToPrefab(Data.linkCoin,_numCoin+"");
		ShowData();
	}
	
	public void ChooseShop(int index){
		if(index==0){
			// Sprite 3 for page 0 and sprite 2 for page 1 mark the active tab, and other indexes
			// change nothing.
			_ListImageButton[6].sprite=_ListSprite[3];
			_ListShop[0].SetActive(true);
			_ListShop[1].SetActive(false);
		}
		if(index==1){
			_ListImageButton[6].sprite=_ListSprite[2];
			_ListShop[0].SetActive(false);
			_ListShop[1].SetActive(true);
		}
	}
}
