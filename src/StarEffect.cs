/*
 * Flies a coin or XP icon to the target. The parent moves there linearly over time, while this
 * child swings 0.3 units sideways toward the target and then eases back to local x 0. On arrival
 * the parent is destroyed and the target pulses.
 */
using UnityEngine;

public class StarEffect : MonoBehaviour {
	public GameObject _target;
	public float time;	
	// Use this for initialization
	void Start () {
		iTween.MoveTo(transform.parent.gameObject, iTween.Hash("position",_target.transform.position,"islocal",false, "time",time,"easetype",iTween.EaseType.linear,"oncomplete","scaleTopbar","oncompletetarget", gameObject));
		if (_target.transform.position.x>transform.position.x)
		{
			iTween.MoveBy(gameObject, iTween.Hash("x",0.3f,"time",time/4f, "easetype",iTween.EaseType.easeOutQuart));
		}
		else
			iTween.MoveBy(gameObject, iTween.Hash("x",-0.3f,"time",time/4f, "easetype",iTween.EaseType.easeOutQuart));
		iTween.MoveTo(gameObject, iTween.Hash("x",0,"islocal",true,"delay",time/4,"time",time*0.75f, "easetype",iTween.EaseType.easeInCubic));
	}

	public void scaleTopbar(){

        Destroy(transform.parent.gameObject);
        iTween.ScaleTo(_target, iTween.Hash("scale", Vector3.one*1.3f, "time", 0.3f));
        // The 0.5 delay lets the 0.3-second grow to 1.3 finish before the shrink back.
        iTween.ScaleTo(_target, iTween.Hash("scale", Vector3.one, "time", 0.3f, "delay", 0.5f));
	}
	// Update is called once per frame
	void Update () {
		
	}
}
