/*
 * Plays an intro movie full screen half a second after the scene starts, then shows the device's
 * activity indicator and loads the MainMenu scene.
 */
using UnityEngine;
using System.Collections;

public class LoadingScene : MonoBehaviour {

	private string movPath = "zalrefen1080.mp4";
	// Use this for initialization
	void Start () {
		StartCoroutine(PlayStreamingVideo(movPath));
	}
	
	IEnumerator PlayStreamingVideo(string url)
	{
		yield return new WaitForSeconds(0.5f);
		Handheld.PlayFullScreenMovie(url, Color.black, FullScreenMovieControlMode.Hidden);
		yield return new WaitForEndOfFrame();
			
		yield return new WaitForSeconds(0.5f);
		showDialog ();	
		Application.LoadLevel ("MainMenu");
	}

	/// <summary>
	/// Static so it can be called without an instance; the style is set before the indicator
	/// starts.
	/// </summary>
	public static void showDialog () {
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.InversedLarge);
		Handheld.StartActivityIndicator ();
	}
}
