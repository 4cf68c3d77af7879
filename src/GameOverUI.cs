/*
 * Game-over panel. It uses the BaseUI pause and buttons and adds nothing of its own.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
public class GameOverUI : BaseUI
{
	void Start () 
	{
	}
	void FixedUpdate () 
	{
	}

}
