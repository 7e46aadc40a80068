//=============================================================
// BGM/SEの再生
//=============================================================

using UnityEngine;

namespace Dortefen.PageFlow
{
    /// <summary>
    /// Plays BGM and sound effects from Resources through two AudioSources on its own object. Init
    /// must run before any other member, because every other member uses those sources.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        /// <summary>BGM/SEのResourcesパス</summary>
        private const string BgmPath = "Sound/BGM/";
        private const string SePath = "Sound/SE/";

        /// <summary>本クラスのシングルトンインスタンス</summary>
        private static SoundManager instance;
        /// <summary>SoundManagerクラスのインスタンス(シングルトン)</summary>
        public static SoundManager Instance {
            get{
                if (instance == null)
                    instance = (SoundManager)FindObjectOfType(typeof(SoundManager));

                return instance;
            }
        }

        /// <summary>
        /// Both sources are null until Init.
        /// </summary>
        private AudioSource bgmSource;
        private AudioSource seSource;

        public float BgmVolume {
            get { return bgmSource.volume; }
            set { bgmSource.volume = value; }
        }

        public float SeVolume {
            get { return seSource.volume; }
            set { seSource.volume = value; }
        }

        /// <summary>BGM用(ループ)とSE用のAudioSourceを作る</summary>
        public void Init()
        {
            bgmSource = gameObject.AddComponent<AudioSource>();
            bgmSource.loop = true;
            seSource = gameObject.AddComponent<AudioSource>();
        }

        public void PlayBGM(string name)
        {
            // The clip is looked up under Sound/BGM/, e.g. bgm_main gives Sound/BGM/bgm_main; a
            // missing clip becomes null and Play then plays nothing.
            bgmSource.clip = Resources.Load<AudioClip>(BgmPath + name);
            bgmSource.Play();
        }

        public void StopBGM()
        {
            bgmSource.Stop();
        }

        public void PlaySE(string name)
        {
            // PlayOneShot lets effects overlap on the one source, and StopSE stops all of them at
            // once.
            seSource.PlayOneShot(Resources.Load<AudioClip>(SePath + name));
        }

        public void StopSE()
        {
            seSource.Stop();
        }
    }
}
