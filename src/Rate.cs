using UnityEngine;

public class Rate : MonoBehaviour {

	public void RateUs(){
	
		// The market scheme opens the store app directly rather than a browser page.
		Application.OpenURL ("market://details?id=com.example.game");//this way it redirects to play store to rate the game
	
}

}
