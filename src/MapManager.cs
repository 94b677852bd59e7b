/*
 * Keeps sections tagged Map chained along x. InitMapStartGame clears them, then places MapInit at
 * the origin and a random _Map prefab after it. InitMap places the next random section from a
 * marker's grandparent, and DestroyMap removes the leftmost one.
 */
using UnityEngine;

public class MapManager : MonoBehaviour
{
	public GameObject MapInit;
	public GameObject[] _Map;
	
	public void DestroyMap(){
		GameObject[] listMap=GameObject.FindGameObjectsWithTag("Map");
		// Needs at least one Map object, since listMap[0] is read before the loop.
		GameObject minDestroy=listMap[0];
		for(int i=1;i<listMap.Length;i++){
			if(listMap[i].transform.position.x<minDestroy.transform.position.x){
				minDestroy=listMap[i];
			}
		}
		Destroy(minDestroy);
	}
	
	public void InitMap(GameObject gameObj){
		int indexMap=Random.Range(0,_Map.Length);
		Transform parent=gameObj.transform.parent;
		
		Transform grandparent=parent.parent;
		
		Vector3 v=grandparent.position;
		// The 0.01 taken off the width makes sections overlap slightly.
		v.x+=_Map[indexMap].GetComponent<BoxCollider2D>().size.x-0.01f;
		Instantiate(_Map[indexMap],v,Quaternion.identity);
	}
	
	public void InitMapStartGame(){
		GameObject[] listMap=GameObject.FindGameObjectsWithTag("Map");
		for(int i=0;i<listMap.Length;i++){
			Destroy(listMap[i]);
		}
				
		Instantiate(MapInit,new Vector3(0,0,0),Quaternion.identity);
		
		int indexMap=Random.Range(0,_Map.Length);
		Vector3 v=new Vector3(MapInit.GetComponent<BoxCollider2D>().size.x-10,0,0);
		Instantiate(_Map[indexMap],v,Quaternion.identity);
	}
}
