/*
 * Destroys any ObssFall, Ground or Enemy object as it leaves this object's trigger.
 */
using UnityEngine;

public class ShowGameOject : MonoBehaviour
{
	void Start () {
	
	}
	
	void Update () {
		
	}
	
	void OnTriggerExit2D(Collider2D other){		
		if(other.gameObject.tag=="ObssFall"||other.gameObject.tag=="Ground"||other.gameObject.tag=="Enemy"){
				Destroy(other.gameObject);
		}
	}
}
