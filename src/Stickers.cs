/*
 * Gives every sticker renderer the same material, chosen from matList by index.
 */
using UnityEngine;


public class Stickers : MonoBehaviour {

	public MeshRenderer[] stickersList;
	public Material[] matList;

	public void StickersTexturesChange(int index)
	{
		for(int i=0; i<stickersList.Length; i++)
		{
			stickersList[i].material =  matList[index];
		}
	}
}
