/*
 * Moves this object to its parent's sibling index and copies the parent's layer at start, so the
 * particles draw with their parent; both layer values are logged.
 */
using UnityEngine;

public class SetLayerParticles : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.gameObject.transform.SetSiblingIndex(transform.gameObject.transform.parent.transform.GetSiblingIndex());
        Debug.Log(transform.gameObject.layer);
        transform.gameObject.layer = transform.gameObject.transform.parent.gameObject.layer;
        Debug.Log(transform.gameObject.transform.parent.gameObject.layer);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
