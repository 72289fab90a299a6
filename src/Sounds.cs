/*
 * AppStores names the eight store strings that the dispatch methods compare as plain text. Sounds
 * offers three play methods, each starting one inspector-assigned AudioSource. AudioSource.Play
 * restarts a clip that is already playing.
 */
using System;
using System.Xml.Serialization;

[System.Serializable]
public enum AppStores {
    google = 0,
    amazon = 1,
    ios = 2,
    slideme = 3,
    opera = 4,
    samsung = 5,
    mobango = 6,
    otherAppStores = 7,
}

[System.Serializable]
public class Sounds : UnityEngine.MonoBehaviour {
    public UnityEngine.AudioSource flyUpSound;
    public UnityEngine.AudioSource deadSound;
    public UnityEngine.AudioSource scoreSound;
    public UnityEngine.AudioSource dangerObjectDieSound;
    public Sounds() {
    }
    public virtual void PlayFlyUpSound() {
        flyUpSound.Play();
    }
    public virtual void PlayDeadSound() {
        deadSound.Play();
    }
    public virtual void Play_DangerObjectDieSound() {
        dangerObjectDieSound.Play();
    }
    public virtual void Main() {
    }
}
