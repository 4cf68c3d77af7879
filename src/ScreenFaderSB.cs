/*
 * Fades a full-screen image's alpha in or out over a number of frames. Calling FadeIn or FadeOut
 * once starts the fade, and Update keeps stepping it until the alpha reaches 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScreenFaderSB : MonoBehaviour 
{


	bool IsFadeIn;
	bool IsFadeOut;

	public Image FaderImage;


	 float speed = 1;


	/// <summary>
	/// Set in Start, so other scripts can reach it only after this component has started.
	/// </summary>
	public static ScreenFaderSB SF_Instance;
	void Start () 
	{
	SF_Instance = this;
	}

	// Update is called once per frame
	void Update () 
	{
		if (IsFadeIn) 
		{
			FadeIn();
		}
		if(IsFadeOut)
		{
			FadeOut();
		}

	}

	public void FadeIn()
	{
	IsFadeIn =true;
	// Starting one direction cancels the other, so the most recent call wins.
	IsFadeOut =false;
	// Each step adds 0.01 plus speed * deltaTime. At 60 fps that is about 0.027, so a full fade
	// takes about 38 frames.
	FaderImage.color = new Color (FaderImage.color.r, FaderImage.color.g, FaderImage.color.b, FaderImage.color.a + 0.01f + speed* Time.deltaTime);
		if (FaderImage.color.a >= 1)
		IsFadeIn =false;
	}

	public void FadeOut()
	{
	IsFadeOut =true;
	IsFadeIn =false;
		FaderImage.color = new Color (FaderImage.color.r, FaderImage.color.g, FaderImage.color.b, FaderImage.color.a - 0.01f - speed* Time.deltaTime);
		if (FaderImage.color.a <= 0)
		IsFadeOut =false;
	}





}
