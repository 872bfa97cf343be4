using UnityEngine;

/// <summary>
/// Holds data only; it has no behaviour.
/// </summary>
public class CircleFather : MonoBehaviour {
    public int ro;
    public Transform [] points;

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
