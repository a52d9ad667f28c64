/*
 * Call_ObjActive sets TargetObj's active state to the value of bEnable.
 */
using UnityEngine;

public class Animation_Enable : MonoBehaviour {

	public GameObject TargetObj;

	public bool bEnable;

	public void Call_ObjActive()
	{
		TargetObj.SetActive(bEnable);
	}

}
