/*
 * Drives the player each physics step while GameControler._IsPlay is set: it moves right by
 * _Speed, spins when _IsRotate is on, and dies on falling below the view. Jump gives an upward
 * push once per landing, and OnCollisionEnter2D re-arms it on Ground or GroundAbove. Leaving
 * triggers named Destroy or Init makes MapManager remove the leftmost section or chain a new one,
 * while Coin triggers add to GameControler's count. Defence runs a shield timed by two chained
 * coroutines, and Die banks the coins, breaks the player into falling pieces and asks UIManager
 * for the game-over popup.
 */
using UnityEngine;
using System.Collections;

public class PlayerControler : MonoBehaviour
{
	private GameControler _GameControler;
	private UIManager _UIManager;
	public float _Speed=2;
	public float _SpeedRotate=2;
	public float _PowerJump=2;
	
	public bool _IsRotate;
	public bool _IsDie;
	
	/// <summary>
	/// Cleared by Jump and set again only on touching Ground or GroundAbove, so each landing allows
	/// one jump.
	/// </summary>
	private bool _canJump=true;
	
	public bool _IsDefence;
	public float _TimeDefence=7;
	
	private BackgoundSoundControler sound;
	public GameObject EffectAttack;
	
	void Start () {
		_GameControler =FindObjectOfType<GameControler>();
		sound=FindObjectOfType<BackgoundSoundControler>();
		_UIManager = FindObjectOfType<UIManager>();
	}
	

	void FixedUpdate () {
		if(!_GameControler._IsPlay)
			return;
		Move();
		if(_IsRotate)
			Rotate();
		if(CheckOutOfCamera())
			Die();
	}
	void Move(){
		transform.Translate(Vector3.right*_Speed, Space.World);
	}
	
	
	public void Jump(){
		if(!_canJump)
			return;
		Rigidbody2D rig=rigidbody2D;
		rig.Sleep();
		// The force is applied 0.2 units left of the transform position rather than at it, so it
		// can also give the body a spin.
		rig.AddForceAtPosition(Vector2.up*_PowerJump,new Vector2(transform.position.x-0.2f,transform.position.y));		
		GameObject particle=FindObjectChildByName(gameObject,"partilcle");
		particle.GetComponent<ParticleSystem>().emissionRate=200;
		_canJump=false;
		StartCoroutine(HideParticle());
	}
	
	IEnumerator HideParticle(){
		yield return new WaitForSeconds(0.4f);
		GameObject particle=FindObjectChildByName(gameObject,"partilcle");
		particle.GetComponent<ParticleSystem>().emissionRate=0;
	}
	void OnCollisionEnter2D(Collision2D other){
		// While shielded, GroundAbove and Enemy objects that are hit are destroyed, and an Enemy
		// does not kill the player.
		if(_IsDefence){
			if(other.gameObject.tag=="GroundAbove"||other.gameObject.tag=="Enemy")
			Destroy(other.gameObject);
		}else{
			if(other.gameObject.tag=="Enemy"){
				Die();
		  	}
		}		
		// This runs after the shield branch, so a GroundAbove contact still re-arms the jump even
		// when that same object was just destroyed.
		if(other.gameObject.tag=="Ground"||other.gameObject.tag=="GroundAbove"){
			_canJump=true; 
		}
	}
	
	void OnTriggerExit2D(Collider2D other){
		if(other.name=="Destroy"){
			MapManager mapManager = FindObjectOfType<MapManager>();
			mapManager.DestroyMap();
			Destroy(other.gameObject);
		}
		if(other.name=="Init"){
			MapManager mapManager = FindObjectOfType<MapManager>();
			mapManager.InitMap(other.gameObject);
			Destroy(other.gameObject);
		}
		if(other.gameObject.tag=="Coin"){			
			Destroy(other.gameObject);
			_GameControler._Coin++;
			_GameControler._lbCoin.text=_GameControler._Coin+"";
			audio.Play();
		}
	}
	
	public void Die(){
		if(AdsControler.IsInterstitialReady_Android())
			AdsControler.ShowInterstitial_Android();
		int coinSave=0;
		// An empty saved value counts as no banked coins; otherwise this run's _Coin is added to
		// it, e.g. 120 saved plus 15 collected saves 135.
		if(ReadWriteFileText.GetStringFromPrefab(Data.linkCoin)!=string.Empty){
			coinSave=int.Parse(ReadWriteFileText.GetStringFromPrefab(Data.linkCoin));
		}
		coinSave+=_GameControler._Coin;
		ReadWriteFileText.SaveStringToPrefab(Data.linkCoin,coinSave+"");
		Instantiate(EffectAttack,gameObject.transform.position,Quaternion.identity);
		sound.PlayEffectSound(1,false);
		_GameControler._IsPlay=false;
		_IsRotate=false;
		_IsDie=true;
		gameObject.GetComponent<BoxCollider2D>().enabled=false;
		gameObject.GetComponent<SpriteRenderer>().sprite=null;
		// GetComponentsInChildren also returns the root, so every part, the player included, gets
		// a Rigidbody2D with gravityScale 7. Boom parts have their circle collider made solid, so
		// they collide instead of passing through.
		Transform[] listTransform  = gameObject.GetComponentsInChildren<Transform>();
		for(int i=0;i<listTransform.Length;i++){
			listTransform[i].gameObject.AddComponent<Rigidbody2D>();
			listTransform[i].gameObject.GetComponent<Rigidbody2D>().gravityScale=7;
			if(listTransform[i].gameObject.tag=="Boom"){
				listTransform[i].gameObject.GetComponent<CircleCollider2D>().isTrigger=false;
			}
		}
		_UIManager.ShowPopupGameOver();
	}
	
	
	GameObject FindObjectChildByName(GameObject objParent,string nameChild){		
		Transform[] listTransform  = objParent.GetComponentsInChildren<Transform>();
		for(int i=0;i<listTransform.Length;i++){
			if(listTransform[i].name==nameChild){
				return listTransform[i].gameObject;
			}
		}
		return null;
	}
	
	void Rotate(){
		transform.RotateAround(transform.position, Vector3.forward,_SpeedRotate);			
	}
	
	void RotateDefence(){
		transform.RotateAround(transform.position, -Vector3.forward,_SpeedRotate);			
	}
	
	public void Defence(){
		GameObject particle=FindObjectChildByName(gameObject,"partilcleDefence1");
		particle.GetComponent<ParticleSystem>().emissionRate=5000;
		_IsDefence=true;
		StartCoroutine(ChangeStateDefence());		
	}
	
	IEnumerator ChangeStateDefence(){
		// The shield lasts _TimeDefence seconds in total, with the first particle for 70% and the
		// second for 30%; for example, 7 gives 4.9 s then 2.1 s.
		yield 	return new WaitForSeconds(_TimeDefence*70/100);
		GameObject particle1=FindObjectChildByName(gameObject,"partilcleDefence1");
		particle1.GetComponent<ParticleSystem>().emissionRate=0;
		GameObject particle2=FindObjectChildByName(gameObject,"partilcleDefence2");
		particle2.GetComponent<ParticleSystem>().emissionRate=5000;
		StartCoroutine(DefenceOff());		
	}
	
	IEnumerator DefenceOff(){
		yield 	return new WaitForSeconds(_TimeDefence*30/100);
		GameObject particle=FindObjectChildByName(gameObject,"partilcleDefence2");
		particle.GetComponent<ParticleSystem>().emissionRate=0;
		_IsDefence=false;
	}
	
	bool CheckOutOfCamera(){
		// True once y drops below -orthographicSize, which is the view's lower edge when the
		// camera is centred at y 0.
		if(gameObject.transform.position.y<-Camera.main.orthographicSize)
			return true;
		return false;
	}
}
