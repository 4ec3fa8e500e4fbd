// Stand-in for uniSWF (a Flash movie renderer for Unity): a clip only remembers what it was told
// to show; nothing is drawn, and no animation ever runs, so isPlaying is always false.
namespace pumpkin.display
{
    public class DisplayObject
    {
        private bool mVisible = true;
        private float mAlpha = 1f;

        public bool visible
        {
            get { return mVisible; }
            set { mVisible = value; }
        }

        public float alpha
        {
            get { return mAlpha; }
            set { mAlpha = value; }
        }

        /// <summary>No artwork is loaded, so the width is 0.</summary>
        public float width
        {
            get { return 0f; }
        }
    }

    public class MovieClip : DisplayObject
    {
        private string mCurrentLabel;

        /// <summary>The label last jumped to (null after a jump to a frame number).</summary>
        public string currentLabel
        {
            get { return mCurrentLabel; }
        }

        /// <summary>Always false: an animation ends as soon as it starts.</summary>
        public bool isPlaying
        {
            get { return false; }
        }

        public void gotoAndPlay(string label)
        {
            mCurrentLabel = label;
        }

        public void gotoAndPlay(int frame)
        {
            mCurrentLabel = null;
        }

        public void gotoAndStop(string label)
        {
            mCurrentLabel = label;
        }
    }
}

namespace pumpkin.swf
{
    public static class MovieClipPlayer
    {
        /// <summary>There is no cache of loaded movies to clear.</summary>
        public static void clearContextCache()
        {
        }
    }
}
