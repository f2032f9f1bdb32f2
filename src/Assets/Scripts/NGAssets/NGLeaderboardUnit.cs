/*
 * Fills one leaderboard row from NGLeaderboardData. Rank 0 is labelled "You" and other ranks show
 * the name. The avatar sprite name is "avatar" followed by CatId.
 */
using UnityEngine;

public class NGLeaderboardUnit : MonoBehaviour 
{

	public UILabel Title;
	public UISprite Cat;
	public UILabel UsedTime;

	public void Activate (NGLeaderboardData data)
	{
		gameObject.SetActive (true);

		if (data.Rank == 0)
			Title.text = "You";
		else
			Title.text = data.Name;

		Cat.spriteName = "avatar" + data.CatId;

		UsedTime.text = data.UsedTime;
	}

	public void Deactivate ()
	{
		gameObject.SetActive (false);
	}
}
