using UnityEngine;

public class AskFriendForLifeButton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// This only plays the click sound.
	/// </summary>
	void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();
    }
}
