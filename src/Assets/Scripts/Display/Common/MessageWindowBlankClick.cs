/*
 * Logs a debug line whenever this object receives an OnClick message.
 */
using UnityEngine;

public class MessageWindowBlankClick : MonoBehaviour {

    void Start () 
	{
       
    }
	
	void Update () 
	{
	
	}

    void OnClick()
    {
        Debug.Log("MessageWindowBlankClick  enter");
    }
}
