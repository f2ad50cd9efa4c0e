/*
 * Runs one of two platform effects picked by effectType: moving the object forward each frame and
 * destroying it after 3 seconds, or looping its material colour through the color array. In both
 * modes the MeshRenderer is hidden 3 seconds after enabling.
 */
using UnityEngine;

public class MovePlatformGlow : MonoBehaviour {
	public enum TypeofEffect
	{
		moveAlongPlatform,
		fadeinfadeoutinPlatform
	}
	public TypeofEffect effectType;
	[Header ("For Move Along Path")]
	public float speed;
	[Header ("For FadeInOut")]
	public Color[] color;
	public Material material;
	
	int currentIndex;
	int nextIndex;
	float timer;
	public float changeColourTime = 2f;
	
	void OnEnable(){
		Invoke ("DisableFadeInOut",3f);
	}
	
	void Start(){
		switch (effectType) {
		case TypeofEffect.moveAlongPlatform:
			Destroy(gameObject,3f);
			break;
		case TypeofEffect.fadeinfadeoutinPlatform:
			nextIndex = (currentIndex + 1) % color.Length;
			material = GetComponent<Renderer>().material;
			break;
		}
	}
	
	void Update () {
		switch (effectType) {
		case TypeofEffect.moveAlongPlatform:
			// Moves speed units per frame, not per second.
			transform.Translate( Vector3.forward * speed ,Space.World);
			break;
		case TypeofEffect.fadeinfadeoutinPlatform:
			FadeInOut();
			break;
		}
	}
	
	
	void FadeInOut(){
		timer  += Time.deltaTime;
		
		if (timer>changeColourTime){
			currentIndex = (currentIndex + 1) % color.Length;
			nextIndex = (currentIndex + 1) % color.Length;
			timer = 0f;
		}
		
		// The blend factor runs from 0 to 1; with changeColourTime 2 and timer 1, the colour is
		// halfway to the next.
		material.color = Color.Lerp(color[currentIndex], color[nextIndex], timer / changeColourTime);
	}
	
	void DisableFadeInOut(){
		gameObject.GetComponent<MeshRenderer>().enabled = false;
		CancelInvoke ("DisableFadeInOut");
	}
}
