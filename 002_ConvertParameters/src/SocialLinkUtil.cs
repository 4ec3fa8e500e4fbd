/*
 * Builds share URLs for Twitter, Facebook, mixi and LINE from a message and an image link, adds a
 * fixed page link, URL-escapes the text and opens the result through AppManager.OpenURL. Each
 * service gets its own layout of text and link.
 */
using UnityEngine;

public class SocialLinkUtil
{
    public const string FacebookUrl = "http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&redirect_uri=";
    public const string TwitterUrl = "https://twitter.com/intent/tweet?text=";
    public const string MixiUrl = "https://mixi.jp/simplepost/voice?status=";
    public const string LINEUrl = "http://line.naver.jp/msg/text/";

    public SocialLinkUtil()
    {
    }

    public static void TweetTwitter(string message, string imageLink)
    {
        // Message, image link, page link and hashtag are joined by newlines and escaped as one
        // status value.
        string status = WWW.EscapeURL(message+"\n"+imageLink+"\nhttp://www.facebook.com/examplegamepage"+"\n#妖精おじさん");
        // テキストとリンクの間に半角空きを作ると、ツイート欄に改行が
        // でき、さらにツイート時に改行が入ってしまうため使用不可

        string url = TwitterUrl+status;
        AppManager.OpenURL(url);
    }

    public static void FeedFaceBook(string message, string imageLink)
    {
        // The page URL fills the redirect_uri left open by FacebookUrl. Link, caption, name and
        // display follow as extra query parameters, and only the caption and name values are
        // escaped.
        string pageParams = "http://www.facebook.com/examplegamepage"+
                "&link=http://www.facebook.com/examplegamepage"+
                "&caption="+WWW.EscapeURL("http://www.facebook.com/examplegamepage")+
                              "&name="+WWW.EscapeURL(message)+
                                "&display=touch";
        string url = FacebookUrl+pageParams;

        // The image link goes in as the picture parameter, escaped separately.
        url += "&picture="+WWW.EscapeURL (imageLink);

        AppManager.OpenURL( url );
    }

    public static void VoiceMixi(string message, string imageLink)
    {
        // Same layout as the tweet but without the hashtag.
        string status = WWW.EscapeURL(message+"\n"+imageLink+"\nhttp://www.facebook.com/examplegamepage");
        string url = MixiUrl+status;
        AppManager.OpenURL(url);
    }

    public static void SendLINE(string message, string imageLink)
    {
        // LINE のメッセージは改行無し、リンクの前に全角空け
        string text = WWW.EscapeURL(message.Replace("\r", "").Replace("\n", "")+"　"+imageLink+"　"+"http://www.facebook.com/examplegamepage");
        string url = LINEUrl+text;
        AppManager.OpenURL( url );
    }

}
