/*
 * Resizes this trigger every frame to 1.8 times the white box's width and raises a shared flag
 * while a black box is inside it. Update copies that flag into WhiteBox.bClose, which Achievement
 * checks to unlock CLOSE_CALL.
 */
using UnityEngine;

public class CollisionDetect : MonoBehaviour {
	
	public BoxCollider thisBoxCollider;
	public BoxCollider whiteBoxCollider;
	
	private void Update () {
		// Both sides use the white box's x size: a width of 1.2 gives a 2.16 by 2.16 trigger, 2
		// deep.
		thisBoxCollider.size = new Vector3(whiteBoxCollider.size.x*1.8f, whiteBoxCollider.size.x*1.8f, 2);
		
		WhiteBox.bClose = BoxesGame.bStayBlackBoxInDetectCollider;
	}
	
	public bool bStayingBlackBox = false;
	
	private void OnTriggerStay(Collider col) {

		if(col.tag=="GameBox") {
			GameBox gbScript = col.gameObject.GetComponent<GameBox>();
			if(gbScript.EN_BoxType==GameBoxesManager.BoxType.EN_Black) {
				BoxesGame.bStayBlackBoxInDetectCollider = true;
			}
		}
	}	
	
	public void DeleteGameObjectInDetectCollider(GameObject goBlackBox) {
		BoxesGame.bStayBlackBoxInDetectCollider = false;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.tag=="GameBox") {
			GameBox gbScript = col.gameObject.GetComponent<GameBox>();
			if(gbScript.EN_BoxType==GameBoxesManager.BoxType.EN_Black) {
				BoxesGame.bStayBlackBoxInDetectCollider = true;
			}
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if(col.tag=="GameBox") {
			GameBox gbScript = col.gameObject.GetComponent<GameBox>();
			if(gbScript.EN_BoxType==GameBoxesManager.BoxType.EN_Black) {
				BoxesGame.bStayBlackBoxInDetectCollider = false;
			}
		}
	}
}
