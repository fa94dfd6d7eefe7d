using UnityEngine;

public class UnlockItem : MonoBehaviour {


    [Header("Unlock Item")]

    public bool Unlocked=false;
    public bool WithChildrenToUnlock = false;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}





}
