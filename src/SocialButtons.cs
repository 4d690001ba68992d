using UnityEngine;

/// <summary>
/// Holds references to the social buttons. It has no behaviour of its own.
/// </summary>
public class SocialButtons : MonoBehaviour
{
	public GameObject bFacebook;
	public GameObject bTwitter;
	public GameObject bFacebookPost;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
