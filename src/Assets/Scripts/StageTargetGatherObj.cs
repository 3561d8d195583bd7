using UnityEngine;

public class StageTargetGatherObj : MonoBehaviour {

	public GameObject gatherObj;
	public GameObject bossObj;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
	

	}
	
	/// <summary>
	/// Exactly one of gatherObj and bossObj is active after either call; both must be assigned.
	/// </summary>
	public void ShowBoss()
	{
		this.gatherObj.SetActive(false);
		this.bossObj.SetActive (true);
	}

	public void ShowGather()
	{
		this.gatherObj.SetActive(true);
		this.bossObj.SetActive(false);
	}
}
