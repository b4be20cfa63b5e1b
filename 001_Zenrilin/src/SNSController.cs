/*
 * Shares text to social services by building escaped URLs or a mailto URI and passing them to
 * Application.OpenURL, with Facebook going through the SNSPost helper. A lazily found singleton
 * gives global access to the component.
 */
using UnityEngine;

public class SNSController : MonoBehaviour
{
    protected static SNSController instance;
    public static SNSController Instance
    {
        get
        {
            // Finds the component once and caches it; if the scene has none, it logs an error,
            // returns null and searches again on the next access.
            if (instance == null)
            {
                instance = (SNSController)FindObjectOfType(typeof(SNSController));
                
                if (instance == null)
                {
                    Debug.LogError("CurrentUser Instance Error");
                }
            }
            return instance;
        }
    }

    void OnApplicationPause()
    {
        _externalAppDidOpen = true;
    }
    
    static bool _externalAppDidOpen = false;
    
    public void SendToFacebook( string message )
    {
        SNSPost.Facebook(message);
    }

    public void SendToTwitter( string message )
    {
        // EscapeURL encodes the message so that spaces and symbols survive inside the query
        // string.
        var url = "http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(message);
        Application.OpenURL(url);
    }

    public void SendToLine( string message )
    {
        var url = "http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(message, System.Text.Encoding.UTF8 );
        Application.OpenURL(url);
    }

    // メール送信
	public void SendToMail( string inquiry_subject, string inquiry_emailbody )
    {
        var uri = new System.Uri( "mailto:" );
        var uriWithBody = new System.Uri (uri, "?" + "subject=" + inquiry_subject + "&body=" + inquiry_emailbody );
        Application.OpenURL(uriWithBody.AbsoluteUri);
    }

}
