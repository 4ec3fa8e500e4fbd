// Stand-in for uniSWF (a Flash movie renderer for Unity): the component that shows one symbol of
// a movie. It keeps the movie's address and settings and makes an empty MovieClip in Awake; nothing
// is drawn.
using UnityEngine;
using pumpkin.display;

public class MovieClipBehaviour : MonoBehaviour
{
    private string mSymbolName;
    private MovieClip mMovieClip;

    /// <summary>Whether the clip starts again when it ends.</summary>
    public bool loop = true;

    /// <summary>If set, Awake stops the new clip at this label.</summary>
    public string gotoAndStopLabel;

    /// <summary>The symbol shown: the part after ':' of the uri, or what was set.</summary>
    public string symbolName
    {
        get { return mSymbolName; }
        set { mSymbolName = value; }
    }

    /// <summary>The clip made by the last Awake (made on first use if Awake has not run).</summary>
    public MovieClip movieClip
    {
        get
        {
            if (mMovieClip == null)
            {
                Awake();
            }
            return mMovieClip;
        }
    }

    /// <summary>
    /// Sets the movie as "path/to/movie.swf:symbolName". Only the symbol name is kept, as no movie
    /// is loaded.
    /// </summary>
    public void setUri(string uri)
    {
        int colon = uri == null ? -1 : uri.LastIndexOf(':');
        if (colon >= 0)
        {
            mSymbolName = uri.Substring(colon + 1);
        }
    }

    /// <summary>Makes a new, empty clip. The game calls this again after setUri.</summary>
    public virtual void Awake()
    {
        mMovieClip = new MovieClip();
        if (!string.IsNullOrEmpty(gotoAndStopLabel))
        {
            mMovieClip.gotoAndStop(gotoAndStopLabel);
        }
    }
}
