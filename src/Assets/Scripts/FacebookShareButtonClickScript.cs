using UnityEngine;

public class FacebookShareButtonClickScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
        
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
    
	void OnClick()
	{

        MusicManager.GetInstance().PlayButtonClickSound();

    }
}
