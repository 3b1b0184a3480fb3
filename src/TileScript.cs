/*
 * Holds one tile's colour, tag and tap state. setVariables picks black or white and sets both the
 * sprite colour and the BlackTile/WhiteTile tag. fadeOut grays the tile, and resetTileData
 * restores that colour. blink flashes the tile red and then hands control back to the GameManager.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;


public enum TileType
{
	BLACK,WHITE
	
}



public class TileScript : MonoBehaviour {

	public TileType tileType;
	public bool isTapped;
	private SpriteRenderer rendererComp;
	private Color myColor;
	public int rowNumber;
	public Transform imageTransform;
	private SpriteRenderer imageTransformRendererComp;
	public Color colorBlack ;
	public Color colorWhite; 
	/// <summary>
	/// Every tile starts as WHITE and untapped with both renderers cached, so imageTransform must
	/// already be assigned.
	/// </summary>
	void Awake(){
		tileType = TileType.WHITE;
		rendererComp = GetComponent<SpriteRenderer> ();
		imageTransformRendererComp = imageTransform.GetComponent<SpriteRenderer>();
		isTapped = false;
	}


	public void setRowNumber(int number){
		rowNumber = number;
	}
	
	public void resetTileData(){
		isTapped = false;
		fadeIn ();
	}
	public void setVariables(TileType type){

		tileType = type;
		if (tileType == TileType.BLACK) {
			myColor =colorBlack;
			
		}else{
			myColor = colorWhite;
		}

		// Any value other than BLACK or WHITE falls to default, which makes the tile plain white
		// and tags it WhiteTile.
		switch (type) {
			case TileType.BLACK :
			{
				gameObject.tag = "BlackTile";	
						
			}
			break;
			case TileType.WHITE :
			{
				gameObject.tag = "WhiteTile";
				
			}
			break;
			default :
			{
				myColor = Color.white;
				gameObject.tag = "WhiteTile";
				
			}
			break;
		}
		

		rendererComp.color = myColor;


	}
	
	private void fadeIn(){
		rendererComp.color = myColor;
	}
	

	
	public void fadeOut(){
		rendererComp.color = Color.gray;
	}

	public void blink(GameManager gameManager){

		StartCoroutine ("startBlinking", gameManager);
	}

	private IEnumerator startBlinking(GameManager gameManager){

		bool toggle = false;
		Color actualColor = rendererComp.color;
		// Six 0.2 s steps alternate between red and the starting colour, red first (toggle false
		// gives 0*actual + 1*red). After 1.2 s the colour is restored and blinkingDone is called.
		for (int i =0; i<6; i++) {

			rendererComp.color = Convert.ToInt32(toggle)*actualColor + Convert.ToInt32(!toggle)*Color.red;
			toggle = !toggle;
			yield return new WaitForSeconds(0.2f);
			
		}
		rendererComp.color = actualColor;
		gameManager.blinkingDone ();
	}

	/// <summary>
	/// Affects only the child image's renderer, not the tile colour.
	/// </summary>
	public void setVisible(bool boolVal){
		imageTransformRendererComp.enabled = boolVal ;
	}
}
