using UnityEngine;


/// <summary>
/// Plays sound on five fixed channels: one background channel and four effect channels. Each
/// channel is a single AudioSource that is reused. A new call on a channel stops its previous clip,
/// so separate effect channels let up to four effects overlap.
/// </summary>
public static class SoundTool {
    private static AudioSource sourceBGM = null;
    private static AudioSource sourceSE = null;
    private static AudioSource sourceSE2 = null;
    private static AudioSource sourceSE3 = null;
    private static AudioSource sourceSE4 = null;
    private static AudioListener mListener;

    /// <summary>
    /// This multiplies the volume passed to every Play method before the threshold check.
    /// setVolumeBGM and setVolumeSE do not apply it.
    /// </summary>
    static float mGlobalVolume = 1f;
	static float _seVolume;
	static float _bgmVolume;
    /// <summary>
    /// Volume used by all sounds.
    /// </summary>

    static public float soundVolume { get { return mGlobalVolume; } set { if (mGlobalVolume != value) {
	        mGlobalVolume = value;
	    }
	} }


    // 播放声音
    public static AudioSource PlaySoundBGM(AudioClip clip, float volume, float pitch, bool loop) {
        volume = volume * soundVolume;
        // Background music only rejects negative volume, so at zero it still starts playing,
        // silently. The effect channels skip playback at 0.01 or below.
        if (clip != null && volume >= 0.0f)	// 如果需要播放声音
        {
            // The listener is cached across calls. An existing AudioListener is used first.
            // Otherwise one is added to the main camera or the first camera found. If there is no
            // camera, nothing plays and null is returned.
            if (mListener == null) {
                // Search for an audio listener
                mListener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;

                // First, attempt to find the camera
                if (mListener == null) {
                    Camera cam = Camera.main;

                    if (cam == null) {
                        // No camera use the first one in the scene
                        cam = Object.FindObjectOfType(typeof(Camera)) as Camera;
                    }
                    if (cam != null) {
                        mListener = cam.gameObject.AddComponent<AudioListener>();
                    }
                }
            }

            // If we found a listener, 
            if (mListener != null) {
                // Create the source if necessary
                if (sourceBGM == null) {
                    // Sources are added to the listener's GameObject, so they are removed along
                    // with it. Unity's null check then reports them as null, and they are
                    // recreated on the next call.
                    sourceBGM = mListener.gameObject.AddComponent<AudioSource>();
                }

                sourceBGM.pitch = pitch;
                if (loop) {
                    sourceBGM.loop = true;
                }
                else {
                    sourceBGM.loop = false;
                }
                sourceBGM.clip = clip;
                // Callers pass volume on a 0 to 100 scale, and AudioSource expects 0 to 1. For
                // example, 80 with a global volume of 1 gives 0.8.
                sourceBGM.volume = (float)volume / 100f;

                sourceBGM.Play();
                return sourceBGM;
            }
        }
        return null;
    }

    // 播放声音
    public static AudioSource PlaySoundSE4(AudioClip clip, float volume, float pitch, bool loop) {
        volume = volume * soundVolume;
        if (clip != null && volume > 0.01f)	// 如果需要播放声音
		{
            if (mListener == null) {
                // Search for an audio listener
                mListener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;

                // First, attempt to find the camera
                if (mListener == null) {
                    Camera cam = Camera.main;

                    if (cam == null) {
                        // No camera use the first one in the scene
                        cam = Object.FindObjectOfType(typeof(Camera)) as Camera;
                    }
                    if (cam != null) {
                        mListener = cam.gameObject.AddComponent<AudioListener>();
                    }
                }
            }

            // If we found a listener, 
            if (mListener != null) {
                // Create the source if necessary
                if (sourceSE4 == null) {
                    sourceSE4 = mListener.gameObject.AddComponent<AudioSource>();
                }

                sourceSE4.pitch = pitch;
                // Effect channels are always set to play once.
                sourceSE4.loop = false;
                sourceSE4.clip = clip;
                // Update the volume, in case it changed
                sourceSE4.volume = (float)volume / 100f;

                sourceSE4.Play();
                return sourceSE4;
            }
        }
        return null;
    }
    public static AudioSource PlaySoundSE3(AudioClip clip, float volume, float pitch, bool loop) {

        volume = volume * soundVolume;
        if (clip != null && volume > 0.01f)	// 如果需要播放声音
		{
            if (mListener == null) {
                // Search for an audio listener
                mListener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;

                // First, attempt to find the camera
                if (mListener == null) {
                    Camera cam = Camera.main;

                    if (cam == null) {
                        // No camera use the first one in the scene
                        cam = Object.FindObjectOfType(typeof(Camera)) as Camera;
                    }
                    if (cam != null) {
                        mListener = cam.gameObject.AddComponent<AudioListener>();
                    }
                }
            }

            // If we found a listener, 
            if (mListener != null) {
                // Create the source if necessary
                if (sourceSE3 == null) {
                    sourceSE3 = mListener.gameObject.AddComponent<AudioSource>();
                }

                sourceSE3.pitch = pitch;
                sourceSE3.loop = false;
                sourceSE3.clip = clip;
                // Update the volume, in case it changed
                sourceSE3.volume = (float)volume / 100f;

                sourceSE3.Play();
                return sourceSE3;
            }
        }
        return null;
    }
    public static AudioSource PlaySoundSE2(AudioClip clip, float volume, float pitch, bool loop) {

        volume = volume * soundVolume;
        if (clip != null && volume > 0.01f)	// 如果需要播放声音
        {
            if (mListener == null) {
                // Search for an audio listener
                mListener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;

                // First, attempt to find the camera
                if (mListener == null) {
                    Camera cam = Camera.main;

                    if (cam == null) {
                        // No camera use the first one in the scene
                        cam = Object.FindObjectOfType(typeof(Camera)) as Camera;
                    }
                    if (cam != null) {
                        mListener = cam.gameObject.AddComponent<AudioListener>();
                    }
                }
            }

            // If we found a listener, 
            if (mListener != null) {
                // Create the source if necessary
                if (sourceSE2 == null) {
                    sourceSE2 = mListener.gameObject.AddComponent<AudioSource>();
                }

                sourceSE2.pitch = pitch;
                sourceSE2.loop = false;
                sourceSE2.clip = clip;
                // Update the volume, in case it changed
                sourceSE2.volume = (float)volume / 100f;

                sourceSE2.Play();
                return sourceSE2;
            }
        }
        return null;
    }

    // 播放声音
    public static AudioSource PlaySoundSE(AudioClip clip, float volume, float pitch, bool loop) {

        volume = volume * soundVolume;
        if (clip != null && volume > 0.01f)	// 如果需要播放声音
        {
            if (mListener == null) {
                // Search for an audio listener
                mListener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;

                // First, attempt to find the camera
                if (mListener == null) {
                    Camera cam = Camera.main;

                    if (cam == null) {
                        // No camera use the first one in the scene
                        cam = Object.FindObjectOfType(typeof(Camera)) as Camera;
                    }
                    if (cam != null) {
                        mListener = cam.gameObject.AddComponent<AudioListener>();
                    }
                }
            }

            // If we found a listener, 
            if (mListener != null) {
                // Create the source if necessary
                if (sourceSE == null) {
                    sourceSE = mListener.gameObject.AddComponent<AudioSource>();
                }

                sourceSE.pitch = pitch;
                sourceSE.loop = false;
                sourceSE.clip = clip;
                // Update the volume, in case it changed
                sourceSE.volume = (float)volume / 100f;

                sourceSE.Play();
                return sourceSE;
            }
        }
        return null;
    }

    public static void setVolumeBGM(int volume) {
        Debug.Log("SoundTool setVolumeBGM  volume=" + volume);
        // This has no effect until PlaySoundBGM has created the source. The next PlaySoundBGM call
        // overwrites the volume set here.
        if (sourceBGM != null) {
            Debug.Log("SoundTool setVolumeBGM  sourceBGM!=null");
            sourceBGM.volume = (float)volume / 100f;

            Debug.Log("PlaySoundBGM  sourceBGM.volume=" + sourceBGM.volume);
        }
    }

    public static void setVolumeSE(int volume) {
        // Only the first effect channel is changed. The SE2, SE3 and SE4 channels keep their
        // volume.
        if (sourceSE != null) {
            sourceSE.volume = (float)volume / 100f;
        }
    }


    public static void StopSound() {
        if (sourceBGM != null) {
            Debug.Log("stop bgm.");
            sourceBGM.Stop();
        }
    }

    public static void StopSE() {
        // Only the first effect channel is stopped.
        if (sourceSE != null) {
            sourceSE.Stop();
        }
    }
}
