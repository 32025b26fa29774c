/*
 * Resizes its RectTransform every frame to realwidth by realheight, scaled by the smaller of
 * parent width/1032 and parent height/600. For example, a 2064x900 parent gives a factor of 1.5.
 */
using UnityEngine;

public class BTScale : MonoBehaviour {
	public RectTransform parentsize;


	public float realwidth ;
	public float realheight ;
	


	// Update is called once per frame
	void Update () {
	
		float SizeX = parentsize.rect.width/1032;
		float SizeY = parentsize.rect.height/600;

		float Value=0;
		if (SizeX < SizeY) {
			Value = SizeX;
			
		} else {
			Value=SizeY;
		}
		
		gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (realwidth * Value, realheight * Value);
	
	}
}
