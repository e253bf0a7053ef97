// Stand-in for the social networks (Facebook, Twitter) and the iOS social plug-in: sign-in
// answers at once, and a post is kept and printed with the name of its picture.
using System.Collections.Generic;
using UnityEngine;

public class SocialNetwork
{
	public static SocialNetwork Facebook = new SocialNetwork("Facebook");
	public static SocialNetwork Twitter = new SocialNetwork("Twitter");

	public string name;
	public bool signedIn;
	public List<string> posts = new List<string>();

	static SocialNetwork() { Engine.Resetting += () => { Facebook = new SocialNetwork("Facebook"); Twitter = new SocialNetwork("Twitter"); }; }

	SocialNetwork(string name) { this.name = name; }

	public void Login()
	{
		signedIn = true;
		Debug.Log(name + ": signed in");
	}

	public bool Post(string text, Texture2D picture)
	{
		if (!signedIn) { Debug.Log(name + ": not signed in, nothing posted"); return false; }
		string post = text + (picture == null ? "" : " [" + picture.name + "]");
		posts.Add(post);
		Debug.Log(name + ": posted \"" + post + "\"");
		return true;
	}
}

public class IOSSocialManager
{
	public static IOSSocialManager instance = new IOSSocialManager();

	public void FacebookPost(string text, Texture2D texture) { SocialNetwork.Facebook.Post(text, texture); }
}
