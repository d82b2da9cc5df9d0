/*
 * When a Facebook-logged-in player starts the scene, one message with a link is posted to their
 * feed, and a PlayerPrefs flag keeps it from being posted again. A coroutine can also capture the
 * screen as a PNG and post it with a message to the player's photos. Both requests pass a null
 * callback, so their results are never checked.
 */
using System.Collections;
using Facebook;
using UnityEngine;

public class PostToFacebookDuringGameplay : MonoBehaviour
{
	void Start()
	{
        // The flag is only tested for existence, so any stored value stops repeat posts.
        if (FB.IsLoggedIn && !PlayerPrefs.HasKey("PostedToFB")) {
            var form = new WWWForm();
            form.AddField("message", "I'm having fun playing this game! Check out #AutoRickshawRash for Android, iOS and Facebook: https://www.facebook.com/appcenter/autorickshawrash");
            form.AddField("link", "https://www.youtube.com/watch?v=AhPWv-vBQ6c");
            FB.API("me/feed", HttpMethod.POST, null, form);
            // Set straight after sending, so a failed post is not retried.
            PlayerPrefs.SetInt("PostedToFB", 1);
        }
    }

    void Update()
    {
    }

    IEnumerator TakeScreenshot()
    {
        // Waiting for end of frame lets rendering finish before ReadPixels copies the screen.
        yield return new WaitForEndOfFrame();

        var width = Screen.width;
        var height = Screen.height;
        // RGB24 without mipmaps matches the full screen, for example 1920 by 1080 pixels.
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        byte[] screenshot = tex.EncodeToPNG();

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "auto-rickshaw-rash.png");
        wwwForm.AddField("message", "I'm having fun playing this game! Check out #AutoRickshawRash for Android, iOS and Facebook: https://www.facebook.com/appcenter/autorickshawrash");

        FB.API("me/photos", HttpMethod.POST, null, wwwForm);
    }
}
