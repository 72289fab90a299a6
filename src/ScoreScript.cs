/*
 * Awards one point when a Player-tagged collider enters this object's 2D trigger. It spawns the
 * score sound prefab at its own position, calls MainGame.UpdateScoreInGame and destroys itself.
 * Start requires "ScoreSoundPrefab" under Resources and a scene object named "MainGame" carrying
 * that component.
 */
using System;
using System.Xml.Serialization;

[System.Serializable]
public class ScoreScript : UnityEngine.MonoBehaviour {
    public MainGame mainGameScript;
    private UnityEngine.GameObject scoreSound;
    public ScoreScript() {
    }
    public virtual void Start() {
        scoreSound = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("ScoreSoundPrefab")));
        mainGameScript = ((MainGame)(UnityEngine.GameObject.Find("MainGame").GetComponent("MainGame")));
    }
    public virtual void Update() {
    }
    public virtual void OnTriggerEnter2D(UnityEngine.Collider2D other) {
        if (other.transform.tag == "Player") {
            UnityEngine.Object.Instantiate(scoreSound, transform.position, UnityEngine.Quaternion.identity);
            mainGameScript.UpdateScoreInGame();
            UnityEngine.Object.Destroy(gameObject);
        }
    }
    public virtual void Main() {
    }
}
