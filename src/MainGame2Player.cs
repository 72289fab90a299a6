/*
 * Runs a two-player round on one screen. Awake counts the play and sets the rate button; Start
 * finds both dragons and their scripts, shows the pre-game popup and hides the result popups. Each
 * touch that begins on a player's tap box forwards a tap to that player's dragon script and plays
 * the fly sound, while mouse clicks drive the menu buttons. GameOver reads both static death flags
 * and credits a win to the surviving player in PlayerPrefs. A coroutine shows the post-game popup
 * a second later, sometimes with an ad request.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Xml.Serialization;

using UnityEngine;

[System.Serializable]
public class MainGame2Player : UnityEngine.MonoBehaviour {
    private UnityEngine.Ray ray;
    private UnityEngine.RaycastHit rayCastHit;
    public UnityEngine.TextMesh Player1Wins3DText;
    public UnityEngine.TextMesh Player2Wins3DText;
    public int player1wins;
    public int player2wins;
    public UnityEngine.GameObject Player1winsPopup;
    public UnityEngine.GameObject Player2winsPopup;
    public UnityEngine.GameObject PreGamePopUp;
    public UnityEngine.GameObject PostGamePopUp;
    /// <summary>
    /// Found by name in Start. If "Dragon1" or "Dragon2" is missing, the GetComponent call on the
    /// null result throws, so both must exist in the scene.
    /// </summary>
    private UnityEngine.GameObject player1InScene;
    private UnityEngine.GameObject player2InScene;
    /// <summary>
    /// Found in Awake because GameObject.Find only returns active objects, so the boxes must be
    /// active when the scene loads. GameOver later deactivates them.
    /// </summary>
    private UnityEngine.GameObject tapDetectionBoxes;
    private DragonScript_double_01 player1Script;
    private DragonScript_double_02 player2Script;
    /// <summary>
    /// Boxed copies of the dragons' static death flags, read through the runtime's ToBool. They
    /// reflect the flags only as of the last copy, made in Start or GameOver.
    /// </summary>
    public object player1dead;
    public object player2dead;
    public Sounds sounds;
    public UnityEngine.GameObject rateGameButton;
    public MainGame2Player() {
    }
    /// <summary>
    /// Awake runs before Start, so the boxes are captured before Start touches them. The
    /// rate-button rule matches the one-player scene: with a threshold of 4 the button appears from
    /// the fourth load on, and a missing threshold key reads as 0 so it shows at once.
    /// </summary>
    public virtual void Awake() {
        tapDetectionBoxes = UnityEngine.GameObject.Find("TapDetectionBoxes");
        UnityEngine.PlayerPrefs.SetInt("numberOfTimesPlayed", UnityEngine.PlayerPrefs.GetInt("numberOfTimesPlayed") + 1);
        UnityEngine.Debug.Log(global::Boo.Lang.Runtime.RuntimeServices.op_Addition("############ numberOfTimesPlayed = ", UnityEngine.PlayerPrefs.GetInt("numberOfTimesPlayed")));
        if (UnityEngine.PlayerPrefs.GetInt("numberOfTimesPlayed") >= UnityEngine.PlayerPrefs.GetInt("numberOfTimesNeededToPlayForRateGameToAppear")) {
            rateGameButton.SetActiveRecursively(true);
        } else {
            rateGameButton.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// Sets the pre-game state on each load: boxes on, result and post-game popups off, pre-game
    /// popup on. The first Update replaces these label texts with the "Player N Score" captions.
    /// </summary>
    public virtual void Start() {
        tapDetectionBoxes.SetActive(true);
        player1InScene = UnityEngine.GameObject.Find("Dragon1");
        player2InScene = UnityEngine.GameObject.Find("Dragon2");
        player1Script = ((DragonScript_double_01)(player1InScene.GetComponent(typeof(DragonScript_double_01))));
        player2Script = ((DragonScript_double_02)(player2InScene.GetComponent(typeof(DragonScript_double_02))));
        Player1winsPopup.SetActive(false);
        Player2winsPopup.SetActive(false);
        PostGamePopUp.SetActive(false);
        PreGamePopUp.SetActive(true);
        Player1Wins3DText.text = global::Boo.Lang.Runtime.RuntimeServices.op_Addition("Player1Wins\n", UnityEngine.PlayerPrefs.GetInt("Player1Wins").ToString());
        Player2Wins3DText.text = global::Boo.Lang.Runtime.RuntimeServices.op_Addition("Player2Wins\n", UnityEngine.PlayerPrefs.GetInt("Player2Wins").ToString());
        player1dead = DragonScript_double_01.player1Dead;
        player2dead = DragonScript_double_02.player2Dead;
    }
    public virtual void Update() {
        // Each touch is tested separately, so both players can tap in the same frame. Only the
        // Began phase counts, so a finger held on a box yields one tap rather than one per frame.
        // Hits are matched by transform name.
        for (int k = 0; k < UnityEngine.Input.touchCount; k++) {
            ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.GetTouch(k).position);
            if (UnityEngine.Physics.Raycast(ray, out rayCastHit)) {
                if (rayCastHit.transform.name == "player1TapDetectionBox") {
                    if (UnityEngine.Input.GetTouch(k).phase == UnityEngine.TouchPhase.Began) {
                        ProcessPlayer1Input();
                    }
                } else {
                    if (rayCastHit.transform.name == "player2TapDetectionBox") {
                        if (UnityEngine.Input.GetTouch(k).phase == UnityEngine.TouchPhase.Began) {
                            ProcessPlayer2Input();
                        }
                    }
                }
            }
        }
        // Button clicks take the mouse path, separate from the touch loop above. Play again
        // reloads this two-player scene, which runs Awake and Start again and counts another play.
        if (UnityEngine.Input.GetMouseButtonDown(0)) {
            ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
            if (UnityEngine.Physics.Raycast(ray, out rayCastHit)) {
                if (rayCastHit.collider.name == "playAgainButton") {
                    UnityEngine.Application.LoadLevel("acc_mainGameScene2Player");
                } else {
                    if (rayCastHit.collider.name == "moreGamesButton") {
                        OpenMoreGames();
                    } else {
                        if (rayCastHit.collider.name == "leaderboardsButton") {
                            Showleaderboards();
                        } else {
                            if (rayCastHit.collider.name == "rateGameButton") {
                                ShowRateGameLink();
                            } else {
                                if (rayCastHit.collider.name == "mainMenuButton") {
                                    UnityEngine.Application.LoadLevel("acc_mainMenuScene");
                                }
                            }
                        }
                    }
                }
            }
        }
        // Labels are rebuilt from PlayerPrefs every frame, so a win saved in GameOver appears on
        // the next frame with no explicit refresh.
        Player1Wins3DText.text = global::Boo.Lang.Runtime.RuntimeServices.op_Addition("Player 1 Score\n", UnityEngine.PlayerPrefs.GetInt("Player1Wins").ToString());
        Player2Wins3DText.text = global::Boo.Lang.Runtime.RuntimeServices.op_Addition("Player 2 Score\n", UnityEngine.PlayerPrefs.GetInt("Player2Wins").ToString());
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape)) {
            UnityEngine.Application.LoadLevel("acc_mainMenuScene");
        }
    }
    /// <summary>
    /// Ends the round. Deactivating the tap boxes first keeps raycasts from reaching them, so no
    /// more taps reach the dragons. Only a one-sided death scores: player 1 dead and player 2 alive
    /// credits player 2, and the mirror case credits player 1. If both or neither are dead, no win
    /// is recorded and no result popup shows.
    /// </summary>
    public virtual void GameOver() {
        tapDetectionBoxes.SetActive(false);
        player1dead = DragonScript_double_01.player1Dead;
        player2dead = DragonScript_double_02.player2Dead;
        if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(player1dead) && !global::Boo.Lang.Runtime.RuntimeServices.ToBool(player2dead)) {
            UnityEngine.PlayerPrefs.SetInt("Player2Wins", UnityEngine.PlayerPrefs.GetInt("Player2Wins") + 1);
            Player2winsPopup.SetActive(true);
        }
        if (global::Boo.Lang.Runtime.RuntimeServices.ToBool(player2dead) && !global::Boo.Lang.Runtime.RuntimeServices.ToBool(player1dead)) {
            UnityEngine.PlayerPrefs.SetInt("Player1Wins", UnityEngine.PlayerPrefs.GetInt("Player1Wins") + 1);
            Player1winsPopup.SetActive(true);
        }
        // Starts PostGamePopup as a coroutine. GameOver returns immediately, and the popup follows
        // after the coroutine's wait.
        StartCoroutine_Auto(PostGamePopup());
    }
    /// <summary>
    /// The post-game popup appears one second after GameOver, so any result popup shows alone for
    /// that second. The ad request fires when the combined wins are a multiple of 5: wins of 3 and
    /// 2 make 5, so it fires. A round with no winner leaves the sum unchanged, so after reaching 5,
    /// another no-winner round fires it again.
    /// </summary>
    public virtual System.Collections.IEnumerator PostGamePopup() {
        yield return new UnityEngine.WaitForSeconds(1f);
        PostGamePopUp.SetActive(true);
        if ((UnityEngine.PlayerPrefs.GetInt("Player1Wins") + UnityEngine.PlayerPrefs.GetInt("Player2Wins")) % 5 == 0) {
            UnityEngine.GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd_invoked");
        }
    }
    /// <summary>
    /// Each began touch gives one tap: the dragon script receives it and the shared Sounds
    /// component plays the fly sound. The sounds field must therefore be assigned in the inspector.
    /// </summary>
    public virtual void ProcessPlayer1Input() {
        player1Script.Tapped();
        sounds.PlayFlyUpSound();
    }
    public virtual void ProcessPlayer2Input() {
        player2Script.Tapped();
        sounds.PlayFlyUpSound();
    }
    /// <summary>
    /// Same dispatch as MainGame.OpenMoreGames: the stored store string selects a PlayerPrefs key
    /// holding the address, and an unmatched string opens nothing.
    /// </summary>
    public virtual void OpenMoreGames() {
        if (UnityEngine.PlayerPrefs.GetString("appstore") == "google") {
            UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("moreGamesPage_googlePlay"));
        } else {
            if (UnityEngine.PlayerPrefs.GetString("appstore") == "amazon") {
                UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("moreGamesPage_amazon"));
            } else {
                if (UnityEngine.PlayerPrefs.GetString("appstore") == "ios") {
                    UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("moreGamesPage_ios"));
                } else {
                    if (UnityEngine.PlayerPrefs.GetString("appstore") == "slideme") {
                        UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("moreGamesPage_slideme"));
                    } else {
                        if (UnityEngine.PlayerPrefs.GetString("appstore") == "opera") {
                            UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("moreGamesPage_opera"));
                        } else {
                            if (UnityEngine.PlayerPrefs.GetString("appstore") == "samsung") {
                                UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("moreGamesPage_samsung"));
                            } else {
                                if (UnityEngine.PlayerPrefs.GetString("appstore") == "mobango") {
                                    UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("moreGamesPage_mobango"));
                                } else {
                                    if (UnityEngine.PlayerPrefs.GetString("appstore") == "otherAppStores") {
                                        UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("moreGamesPage_otherAppStores"));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    public virtual void Showleaderboards() {
        UnityEngine.Social.ShowLeaderboardUI();
    }
    /// <summary>
    /// Same store dispatch, reading the rate-game keys instead of the more-games keys.
    /// </summary>
    public virtual void ShowRateGameLink() {
        if (UnityEngine.PlayerPrefs.GetString("appstore") == "google") {
            UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("rateGameLink_googlePlay"));
        } else {
            if (UnityEngine.PlayerPrefs.GetString("appstore") == "amazon") {
                UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("rateGameLink_amazon"));
            } else {
                if (UnityEngine.PlayerPrefs.GetString("appstore") == "ios") {
                    UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("rateGameLink_ios"));
                } else {
                    if (UnityEngine.PlayerPrefs.GetString("appstore") == "slideme") {
                        UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("rateGameLink_slideme"));
                    } else {
                        if (UnityEngine.PlayerPrefs.GetString("appstore") == "opera") {
                            UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("rateGameLink_opera"));
                        } else {
                            if (UnityEngine.PlayerPrefs.GetString("appstore") == "samsung") {
                                UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("rateGameLink_samsung"));
                            } else {
                                if (UnityEngine.PlayerPrefs.GetString("appstore") == "mobango") {
                                    UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("rateGameLink_mobango"));
                                } else {
                                    if (UnityEngine.PlayerPrefs.GetString("appstore") == "otherAppStores") {
                                        UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("rateGameLink_otherAppStores"));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sends the ad request, then quits two seconds later through Invoke. Invoke names ExitGameNow
    /// as a string, so renaming that method breaks the delayed quit.
    /// </summary>
    public virtual void DoExitGame() {
        UnityEngine.Debug.Log("exit game tapped");
        UnityEngine.GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd_invoked");
        Invoke("ExitGameNow", 2f);
    }
    /// <summary>
    /// Application.Quit is ignored in the editor, so the exit only takes effect in a built player.
    /// </summary>
    public virtual void ExitGameNow() {
        UnityEngine.Application.Quit();
    }
    public virtual void Main() {
    }
}
