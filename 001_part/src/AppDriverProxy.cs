/*
 * Exposes static C# wrappers over native functions linked into the app binary itself. Each public
 * method forwards its arguments unchanged to the matching extern whose name ends in an underscore.
 * In the macOS and Windows editors every wrapper does nothing, because those externs are not
 * available there. The class holds no state and returns nothing, so callers cannot tell whether a
 * call reached native code.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AppDriverProxy
{
    /// <summary>
    /// "__Internal" binds these declarations to symbols linked into the player binary, not to a
    /// separate library file.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void setRefresh_(int refreshTime, string refreshURL);
    [DllImport("__Internal")]
    private static extern void requestAppDriver_(string  siteId,string siteKey);
    [DllImport("__Internal")]
    private static extern void requestAppDriverWithMode_(string  siteId,string siteKey,int mode);
    [DllImport("__Internal")]
    private static extern void requestAppDriverWithModeAndIdentifier_(string  siteId, string siteKey, int mode, string identifier);
    [DllImport("__Internal")]
    private static extern void actionComplete_(string thanks);
    [DllImport("__Internal")]
    private static extern void childActionComplete_(string thanks);
    [DllImport("__Internal")]
    private static extern void childActionCompleteAndParent_(string thanks, string parentThanks);
    [DllImport("__Internal")]
    private static extern void targetComplete_(string target);
    [DllImport("__Internal")]
    private static extern void targetCancel_(string target);
    [DllImport("__Internal")]
    private static extern void logEvent_(string eventName);
    [DllImport("__Internal")]
    private static extern void setTestMode_(bool flag);
    [DllImport("__Internal")]
    private static extern void setDevelopmentMode_(bool flag);
    [DllImport("__Internal")]
    private static extern void setVerboseMode_(bool flag);
    [DllImport("__Internal")]
    private static extern void startSession_();
    [DllImport("__Internal")]
    private static extern void stopSession_();
    /// <summary>
    /// The string array is marshalled across to native code together with the event name.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void logEventWithParameters_(string eventName, string[] parameters);
    [DllImport("__Internal")]
    private static extern void openWebView_(string media_id, string identifier);

    /// <summary>
    /// Only the two desktop editors are excluded. Device builds and any other platform call
    /// straight through, and they need the native symbol there to avoid a runtime error.
    /// </summary>
    public static void setRefresh(int refreshTime ,string refreshURL){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            setRefresh_(refreshTime,refreshURL);
        }
    }
    /// <summary>
    /// The three request variants add a mode and then an identifier. Each passes its arguments
    /// through as given.
    /// </summary>
    public static void requestAppDriver( string siteId , string siteKey ){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            requestAppDriver_(siteId,siteKey);
        }
    }
    public static void requestAppDriverWithMode( string siteId , string siteKey , int mode ){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            requestAppDriverWithMode_(siteId,siteKey,mode);
        }
    }

    /// <summary>
    /// Same editor guard as the others. The only difference is the extra identifier forwarded with
    /// the mode.
    /// </summary>
    public static void requestAppDriverWithModeAndIdentifier(string siteId, string siteKey, int mode, string identifier) {
        if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor) {
            requestAppDriverWithModeAndIdentifier_(siteId, siteKey, mode, identifier);
        }
    }
    
    /// <summary>
    /// The thanks string is passed as is. No checking for null or empty values happens on this
    /// side.
    /// </summary>
    public static void actionComplete( string thanks ){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            actionComplete_(thanks);
        }
    }
    public static void childActionComplete( string thanks ){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            childActionComplete_(thanks);
        }
    }
    /// <summary>
    /// Forwards both strings in order, child thanks first and then the parent thanks.
    /// </summary>
    public static void childActionCompleteAndParent( string thanks, string parentThanks ){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            childActionCompleteAndParent_(thanks, parentThanks);
        }
    }
    /// <summary>
    /// Completion and cancellation below take the same target string and differ only in which
    /// native function receives it.
    /// </summary>
    public static void targetComplete(string target ){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            targetComplete_(target);
        }
    }
    public static void targetCancel(string target ){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            targetCancel_(target);
        }
    }

    /// <summary>
    /// The three mode switches are plain boolean forwards. In the editor the flag is dropped and
    /// nothing records it.
    /// </summary>
    public static void setTestMode( bool flag ){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            setTestMode_(flag);
        }
    }
    public static void setDevelopmentMode( bool flag ){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            setDevelopmentMode_(flag);
        }
    }
    public static void setVerboseMode( bool flag ){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            setVerboseMode_(flag);
        }
    }
    /// <summary>
    /// Session start and stop carry no arguments. Pairing them is left to callers, because nothing
    /// here tracks whether a session is open.
    /// </summary>
    public static void startSession(  ){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            startSession_();
        }
    }
    public static void stopSession(  ){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            stopSession_();
        }
    }
    public static void logEvent(string eventName){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            logEvent_(eventName);
        }
    }
    /// <summary>
    /// In the editor the parameters array is ignored entirely, as is the event name.
    /// </summary>
    public static void logEventWithParameters( string eventName , string[] parameters ){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            logEventWithParameters_(eventName , parameters );
        }
    }
    /// <summary>
    /// Forwards both identifiers in the order received.
    /// </summary>
    public static void openWebView(string media_id , string identifier ){
        if(Application.platform != RuntimePlatform.OSXEditor &&  Application.platform != RuntimePlatform.WindowsEditor ){
            openWebView_(media_id , identifier );
        }
    }
}
