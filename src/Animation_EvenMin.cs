/*
 * Plays named sounds through AudioManager only in play mode, and sends functionName as a message
 * to TargetObj.
 */
using UnityEngine;

public class Animation_EvenMin : MonoBehaviour {

	public GameObject TargetObj;

	public string functionName;

	public void PlaySE(string SE_Name)
	{
		if (Application.isPlaying)
		AudioManager.Instance._Play(SE_Name);
	}

	public void Call_SendMessage()
	{
		TargetObj.SendMessage(functionName);
	}
}
