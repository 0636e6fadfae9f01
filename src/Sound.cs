/*
 * Plays the background music and the sound effects through two AudioSources on the Game object.
 * Clips are loaded from Resources/Sound by name.
 */
using UnityEngine;

public class Sound : Singleton<Sound>
{
    private AudioSource m_bgSound;
    private AudioSource m_effectSound;

    /// <summary> 背景音乐音量 0..1 </summary>
    public float BgVolume
    {
        get { return m_bgSound.volume; }
        set { m_bgSound.volume = value; }
    }

    /// <summary> 音效音量 0..1 </summary>
    public float EffectVolume
    {
        get { return m_effectSound.volume; }
        set { m_effectSound.volume = value; }
    }

    protected override void Awake()
    {
        base.Awake();
        m_bgSound = gameObject.AddComponent<AudioSource>();
        m_bgSound.loop = true;
        m_effectSound = gameObject.AddComponent<AudioSource>();
    }

    public void PlayBg(string audioName)
    {
        AudioClip clip = Load(audioName);
        // The same music goes on rather than starting over.
        if (m_bgSound.clip == clip && m_bgSound.isPlaying)
        {
            return;
        }
        m_bgSound.clip = clip;
        m_bgSound.Play();
    }

    public void StopBg()
    {
        m_bgSound.Stop();
    }

    public void PlayEffect(string audioName)
    {
        m_effectSound.PlayOneShot(Load(audioName));
    }

    private AudioClip Load(string audioName)
    {
        return Resources.Load("Sound/" + audioName, typeof(AudioClip)) as AudioClip;
    }
}
