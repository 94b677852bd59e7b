using UnityEngine;

public class ObstrucstionControler : MonoBehaviour {
    public int _Type;
	public float _Speed = 2.0f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        RotationTurningCenter();
    }
    void RotationTurningCenter()
    {
		transform.RotateAround(gameObject.transform.position, Vector3.forward, Time.deltaTime * _Speed);
    }
}
