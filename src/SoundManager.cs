/*
 * Plays one-shot effects loaded by name from Resources on an AudioSource it adds in Awake, and
 * only while sound is on and not paused. The on/off setting starts from the user data and is
 * written back to it; Play without arguments only lifts the pause.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    private AudioSource audioSource;
    private bool isPause;

    public bool IsSoundOnOff { get; private set; }

    private void Awake()
    {
        this.audioSource = gameObject.AddComponent<AudioSource>();
        this.IsSoundOnOff = UserDataManager.Instance.IsSoundOn;
    }

    /// <summary>
    /// 効果音を一回鳴らす（サウンドオフ、ポーズ中は鳴らさない）
    /// </summary>
    public void Play(string _name, float _volume = 1.0f)
    {
        if (this.IsSoundOnOff && !this.isPause)
        {
            this.audioSource.PlayOneShot(Resources.Load<AudioClip>(_name), _volume);
        }
    }

    /// <summary>
    /// ポーズを解除
    /// </summary>
    public void Play()
    {
        this.isPause = false;
    }

    public void Pause()
    {
        this.isPause = true;
    }

    public void SetSoundOnOff(bool _isOn)
    {
        this.IsSoundOnOff = _isOn;
        UserDataManager.Instance.IsSoundOn = _isOn;
    }
}
