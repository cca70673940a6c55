using UnityEngine;

public class Fading : MonoBehaviour {
	
	public Texture2D fadeOutTexture; // The texture that will overlay the screen. This can be a black image or a loading graphic.
	public float fadeSpeed = 0.5f; // The speed, in seconds, that the screen will fade form black.
	private int drawDepth = -1000; // The order in which the texture is drawn. This should be scaled from the background to popup.
	private float alpha = 1.0f; // The ppacity of the texture the higher the alpha, the higher the opacity.
	private int fadeDir = -1; // What way the fading will occur. -1 is fading in.
	
	void OnGUI()
	{
		// Alpha moves fadeSpeed per second. At 0.5, a full fade takes 2 seconds. OnGUI can run
		// several times a frame, so only the repaint pass adds a step.
		if(Event.current.type == EventType.Repaint)
			alpha +=fadeDir*fadeSpeed*Time.deltaTime;
		// Clamping lets a later reversal of fadeDir take effect at once.
		alpha = Mathf.Clamp01(alpha);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fadeOutTexture);
	}
}
