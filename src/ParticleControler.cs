using UnityEngine;

public class ParticleControler : MonoBehaviour {
	//Để có thể thay đổi tầng hiển thị của Particle thì đổi tên sắp xếp và số thứ tự vào hai biến này
	public string _SortingName = "Middleground";
	public int _SortingOrder = 4;

	// Use this for initialization
	void Start () {
		particleSystem.renderer.sortingLayerName = _SortingName;
		particleSystem.renderer.sortingOrder = _SortingOrder;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
