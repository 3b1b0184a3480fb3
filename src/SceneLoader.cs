/*
 * Static helpers that switch scenes by name through Application.LoadLevel. The Ingame, Menu and
 * GameOver scenes must exist in the build under exactly those names.
 */
using UnityEngine;



public class SceneLoader : MonoBehaviour
{

	private const string INGAME_SCENE_NAME = "Ingame";
	private const string GAMEOVER_SCENE_NAME = "GameOver";
	private const string MENU_SCENE_NAME = "Menu";

	void Start ()
	{
	} 
	   void Update ()
	{
	}

	
	
	public static void LoadScene_Ingame ()
	{
		loadScene (INGAME_SCENE_NAME);
	}

	public static void LoadScene_Menu ()
	{
		loadScene (MENU_SCENE_NAME);
	}
	public static void LoadScene_GameOver ()
	{
		loadScene (GAMEOVER_SCENE_NAME);
	}


	
	private static void loadScene (string name)
	{
		Application.LoadLevel (name);

	}


}
