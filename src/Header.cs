/*
 * Stretches this element to the parent's width and sets its height to realheight times the smaller
 * of the parent's scale factors against a 1032×600 reference.
 */
using UnityEngine;

public class Header : MonoBehaviour {

	public RectTransform parentsize;
	public float realwidth;
	public float realheight;
	
	// Update is called once per frame
	void Update () {



		float kkk = parentsize.rect.width / 1032f;
		float lll = parentsize.rect.height / 600f;


		float mmm = 0;

		// Using the smaller factor keeps the header within the tighter axis: a 2064×900 parent
		// gives 2 and 1.5, so the height is realheight × 1.5.
		if (kkk < lll) {
			mmm = kkk;
		} else {
			mmm = lll;
		}
			
		gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (parentsize.rect.width, realheight * mmm);

	}
}
