using UnityEngine;

public class PostingFacebook : MonoBehaviour {

	
	const string FBAppId = "YOUR_FACEBOOK_APP_ID";
	const string FBAddress = "https://www.facebook.com/dialog/feed";

	public static void Post()
	{

		string link = 
		"https://itunes.apple.com/ru/app/gravity-defied/idYOUR_APP_STORE_ID?l=en&mt=8&ign-mpt=uo%3D2";
		#if UNITY_ANDROID
		link = "https://play.google.com/store/apps/details?id=com.fentefen.gravitydefied";
		#endif
		if (Application.systemLanguage.ToString() == "Russian") {		
			CallFacebook (link,
		              "https://www.google.ru/images/srpr/logo11w.png",
			          "Gravity Defied",
			          "By Example Studio",
			          "Discription\nGravity Defied is a remake оf the popular game, in the genre of extreme Mototrial.\nThe main goal is to reach the highest level of Mototrial.This can be achieved by passing different levels in shortest time possible, and setting records in tournaments with the best bikes and equipment.",
			              "https://www.facebook.com/");
		} else {
			CallFacebook (link,
				"https://www.google.ru/images/srpr/logo11w.png",
				"Gravity Defied",
				"By Example Studio",
				"Discription\nGravity Defied is a remake оf the popular game, in the genre of extreme Mototrial.\nThe main goal is to reach the highest level of Mototrial.This can be achieved by passing different levels in shortest time possible, and setting records in tournaments with the best bikes and equipment.",
				"https://www.facebook.com/");
		}
	}

	static void CallFacebook(string link,
	                         string pictureLink,
	                         string name,
	                         string caption,
	                         string description,
	                         string redirectUri)
	{
		Application.OpenURL(FBAddress +
		                    "?app_id=" + FBAppId +
		                    "&ref=site" +
		                    "&display=page" +
		                    "&name=" + WWW.EscapeURL(name) +
		                    "&caption=" + WWW.EscapeURL(caption) +
		                    "&description=" + WWW.EscapeURL(description) +
		                    "&link=" + WWW.EscapeURL(link)+
		                    "&redirect_uri=https://www.facebook.com");
	}
}
