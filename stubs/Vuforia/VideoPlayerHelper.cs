// Stand-in for the AR SDK sample's native video player helper. It opens a local file (a URL, which
// the phone's player would stream, opens the local copy that SetFilename named), and its position
// runs with game time while playing until the video's length, read from the file's MP4 header
// (60 seconds when the file has none). Each action prints a line.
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

        private const float DefaultLength = 60f;

        private string mFilename;
        private string mFile;
        private MediaState mState = MediaState.NOT_READY;
        private float mLength;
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
            mLength = ReadLength(mFile);
            mPosition = Mathf.Clamp(seekPosition, 0f, mLength);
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
                mPosition = Mathf.Clamp(seekPosition, 0f, mLength);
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
            mPosition = Mathf.Clamp(position, 0f, mLength);
            mPlayStartTime = Time.time - mPosition;
            if (mState == MediaState.REACHED_END && mPosition < mLength)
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
            if (mPosition >= mLength)
            {
                mPosition = mLength;
                mState = MediaState.REACHED_END;
                Debug.Log("Video end " + Path.GetFileName(mFile));
            }
        }

        // The movie header box (mvhd) holds the time scale and the duration.
        private static float ReadLength(string file)
        {
            byte[] data = File.ReadAllBytes(file);
            for (int i = 4; i + 4 <= data.Length; i++)
            {
                if (data[i] != 'm' || data[i + 1] != 'v' || data[i + 2] != 'h' || data[i + 3] != 'd')
                {
                    continue;
                }
                bool wide = data[i + 4] == 1;
                int scaleAt = i + (wide ? 24 : 16);
                if (scaleAt + (wide ? 12 : 8) > data.Length)
                {
                    break;
                }
                ulong scale = ReadBigEndian(data, scaleAt, 4);
                ulong duration = ReadBigEndian(data, scaleAt + 4, wide ? 8 : 4);
                if (scale > 0 && duration > 0)
                {
                    return (float)((double)duration / scale);
                }
                break;
            }
            return DefaultLength;
        }

        private static ulong ReadBigEndian(byte[] data, int offset, int count)
        {
            ulong value = 0;
            for (int i = 0; i < count; i++)
            {
                value = (value << 8) | data[offset + i];
            }
            return value;
        }
    }
}
