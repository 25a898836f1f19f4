// Stand-in for the AR SDK sample's native video player helper. It opens a local file (a URL, which
// the phone's player would stream, opens the local copy that SetFilename named), and its position
// runs with game time while playing until the video's length: 60 seconds for every video, as no
// served or shipped video has a header that tells another. Each action prints a line.
using System.IO;
using UnityEngine;

namespace Vuforia
{
    public class VideoPlayerHelper
    {
        public enum MediaState
        {
            REACHED_END,
            PAUSED,
            STOPPED,
            PLAYING,
            READY,
            NOT_READY,
            ERROR
        }

        public enum MediaType
        {
            ON_TEXTURE
        }

        private const float Length = 60f;

        private string mFilename;
        private string mFile;
        private MediaState mState = MediaState.NOT_READY;
        private float mPosition;
        private float mPlayStartTime;

        /// <summary>Names the local file that a URL given to Load opens.</summary>
        public void SetFilename(string filename)
        {
            mFilename = filename;
        }

        public bool Load(string filename, MediaType requestedType, bool playOnTextureImmediately, float seekPosition)
        {
            mFile = filename.Contains("://") && !filename.StartsWith("file://") && mFilename != null
                ? mFilename
                : (filename.StartsWith("file://") ? filename.Substring(7) : filename);
            if (!File.Exists(mFile))
            {
                mState = MediaState.ERROR;
                Debug.Log("Video load failed " + Path.GetFileName(mFile));
                return false;
            }
            mPosition = Mathf.Clamp(seekPosition, 0f, Length);
            mState = MediaState.READY;
            Debug.Log("Video load " + Path.GetFileName(mFile));
            if (playOnTextureImmediately)
            {
                Play(false, seekPosition);
            }
            return true;
        }

        public bool Unload()
        {
            if (mState == MediaState.NOT_READY)
            {
                return false;
            }
            mState = MediaState.NOT_READY;
            Debug.Log("Video unload " + Path.GetFileName(mFile));
            return true;
        }

        public bool IsPlayableOnTexture()
        {
            return true;
        }

        public MediaState GetStatus()
        {
            Advance();
            return mState;
        }

        public float GetCurrentPosition()
        {
            Advance();
            return IsLoaded() ? mPosition : 0f;
        }

        /// <summary>Plays from seekPosition (a negative one keeps the current position).</summary>
        public bool Play(bool fullScreen, float seekPosition)
        {
            if (!IsLoaded())
            {
                return false;
            }
            Advance();
            if (seekPosition >= 0f)
            {
                mPosition = Mathf.Clamp(seekPosition, 0f, Length);
            }
            mPlayStartTime = Time.time - mPosition;
            mState = MediaState.PLAYING;
            Debug.Log("Video play " + Path.GetFileName(mFile) + " at " + mPosition.ToString("0.00"));
            return true;
        }

        public bool Pause()
        {
            if (GetStatus() != MediaState.PLAYING)
            {
                return false;
            }
            mState = MediaState.PAUSED;
            Debug.Log("Video pause " + Path.GetFileName(mFile) + " at " + mPosition.ToString("0.00"));
            return true;
        }

        /// <summary>Moves the position; at the end, seeking back leaves the video paused there.</summary>
        public bool SeekTo(float position)
        {
            if (!IsLoaded())
            {
                return false;
            }
            Advance();
            mPosition = Mathf.Clamp(position, 0f, Length);
            mPlayStartTime = Time.time - mPosition;
            if (mState == MediaState.REACHED_END && mPosition < Length)
            {
                mState = MediaState.PAUSED;
            }
            Debug.Log("Video seek " + Path.GetFileName(mFile) + " to " + mPosition.ToString("0.00"));
            return true;
        }

        private bool IsLoaded()
        {
            return mState != MediaState.NOT_READY && mState != MediaState.ERROR;
        }

        // While playing, the position follows game time; at the length the video has reached its end.
        private void Advance()
        {
            if (mState != MediaState.PLAYING)
            {
                return;
            }
            mPosition = Time.time - mPlayStartTime;
            if (mPosition >= Length)
            {
                mPosition = Length;
                mState = MediaState.REACHED_END;
                Debug.Log("Video end " + Path.GetFileName(mFile));
            }
        }
    }
}
