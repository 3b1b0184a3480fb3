using UnityEngine;

public class ScrollingScript : MonoBehaviour
{


		public Transform[] bg;
		private float bgWidthHalf;
		public float speed;
		private float screenWidth_half;
		private float screenHeight_half;
	// Use this for initialization
	void Start ()
	{
		// Half the visible width in world units: orthographic size is half the height, scaled by
		// aspect, e.g. 5 * 1080 / 1920 = 2.8125.
		screenWidth_half = Camera.main.orthographicSize * Screen.width / Screen.height;
		screenHeight_half = Camera.main.orthographicSize;
		bgWidthHalf = bg [0].GetComponent<SpriteRenderer>().bounds.size.x * 0.5f;
	}

	// Update is called once per frame
	void Update ()
	{
		for (int i = 0; i<bg.Length; i++) {
			bg [i].Translate (new Vector3 (speed * Time.deltaTime, 0f, 0f));
			// Once a tile's left edge passes the right side of the screen it is moved back by four
			// half-widths, two full tile widths, so this loop assumes two tiles of equal width
			// side by side.
			if (bg [i].position.x - bgWidthHalf > screenWidth_half) {
				
				// The 0.02 overlap hides a seam between the two tiles.
				bg [i].position = new Vector3 (bg [i].position.x - bgWidthHalf * 4 + 0.02f, bg [i].position.y, bg [i].position.z);
			}
		}
	}



}
