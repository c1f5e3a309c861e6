/*
 * Turns a single touch into card input, and frames with more than one touch are ignored. When a
 * touch begins, it raycasts from the main camera and calls OnTouchBegin on any IToucher it hits.
 * While Data.draggedCard is set, moving or held touches go to it as drags, and ended or cancelled
 * touches go to it as a release.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour {

	IToucher touchedObject;
	
	RaycastHit rayHitInfo = new RaycastHit();	
	Ray ray;

	Vector3 mousePos;

	void Awake() {
		mousePos = new Vector3();
	}

	void Update() {
		if (Input.touchCount == 1) {
			switch(Input.GetTouch(0).phase) {
			case TouchPhase.Began:
				ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				if (Physics.Raycast(ray, out rayHitInfo)) {
					touchedObject = rayHitInfo.transform.GetComponent(typeof(IToucher)) as IToucher;
					if (touchedObject != null) {
						touchedObject.OnTouchBegin();
					}
				}
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				if (Data.draggedCard != null) {
					Data.draggedCard.OnMouseUp();
				}
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				if (Data.draggedCard != null) {
					Data.draggedCard.OnMouseDrag();
				}
				break;
			}
			
		    mousePos = Input.GetTouch(0).position;
		}
	}
}
