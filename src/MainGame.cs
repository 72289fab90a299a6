/*
 * Runs the one-player round's score and post-game flow. Start counts a play in PlayerPrefs, fills
 * the score, best and death labels, and decides whether the rate button shows. During play,
 * UpdateScoreInGame raises scoreInGame; GameOver saves a new best, may broadcast an ad request and
 * reveals the post-game popup. Update turns mouse clicks into 3D raycasts and dispatches by
 * collider name to scene loads, store links or the leaderboard. Persistent counts live in
 * PlayerPrefs keys and survive scene reloads, while scoreInGame starts again from its serialized
 * value on each load.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Xml.Serialization;

[System.Serializable]
public class MainGame : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Reused ray and hit buffers that Update overwrites on each click, so they only hold the
    /// latest click.
    /// </summary>
    private UnityEngine.Ray ray;
    private UnityEngine.RaycastHit rayCastHit;
    /// <summary>
    /// Round score. Because it is public, the scene's serialized value is the starting score, and
    /// UpdateScoreInGame is what raises it.
    /// </summary>
    public int scoreInGame;
    public UnityEngine.TextMesh scoreInGame3DText;
    public UnityEngine.TextMesh bestScore3DText;
    /// <summary>
    /// Hidden in Start and shown by GameOver. Its buttons are reached by the raycasts in Update, so
    /// they need 3D colliders whose names match the strings compared there.
    /// </summary>
    public UnityEngine.GameObject PostGamePopUp;
    public UnityEngine.TextMesh deaths3DText;
    public UnityEngine.TextMesh bestScoreGUI3DText;
    public UnityEngine.GameObject rateGameButton;
    public MainGame() {
    }
    /// <summary>
    /// Runs once per scene load, so the play counter rises on every load, including each play
    /// again. PlayerPrefs.GetInt returns 0 for a missing key. If the threshold key was never set,
    /// the test 1 &gt;= 0 holds and the rate button shows from the first round.
    /// </summary>
    public virtual void Start() {
        PostGamePopUp.SetActive(false);
        // Each label puts its caption and value on separate lines through the newline in the
        // caption string.
        deaths3DText.text = global::Boo.Lang.Runtime.RuntimeServices.op_Addition("Deaths\n", UnityEngine.PlayerPrefs.GetInt("numberOfTimesDied").ToString());
        scoreInGame3DText.text = global::Boo.Lang.Runtime.RuntimeServices.op_Addition("Score\n", scoreInGame.ToString());
        bestScoreGUI3DText.text = global::Boo.Lang.Runtime.RuntimeServices.op_Addition("Best\n", UnityEngine.PlayerPrefs.GetInt("bestScore").ToString());
        UnityEngine.PlayerPrefs.SetInt("numberOfTimesPlayed", UnityEngine.PlayerPrefs.GetInt("numberOfTimesPlayed") + 1);
        UnityEngine.Debug.Log(global::Boo.Lang.Runtime.RuntimeServices.op_Addition("############ numberOfTimesPlayed = ", UnityEngine.PlayerPrefs.GetInt("numberOfTimesPlayed")));
        // Example with a threshold of 5: loads 1 to 4 hide the button, and load 5 and every later
        // load show it.
        if (UnityEngine.PlayerPrefs.GetInt("numberOfTimesPlayed") >= UnityEngine.PlayerPrefs.GetInt("numberOfTimesNeededToPlayForRateGameToAppear")) {
            rateGameButton.SetActiveRecursively(true);
        } else {
            rateGameButton.SetActiveRecursively(false);
        }
    }
    public virtual void Update() {
        // A left click casts a ray from the main camera through the cursor, and the first 3D
        // collider hit is matched by name. Renaming a button object in the scene silently removes
        // its action.
        if (UnityEngine.Input.GetMouseButtonDown(0)) {
            ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
            if (UnityEngine.Physics.Raycast(ray, out rayCastHit)) {
                if (rayCastHit.collider.name == "playAgainButton") {
                    // Reloading the game scene rebuilds this component. That resets scoreInGame
                    // and runs Start again, which counts another play.
                    UnityEngine.Application.LoadLevel("acc_mainGameScene");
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
                                } else {
                                    // The promo target is chosen by the stored store string. With
                                    // any string other than the three tested, the click only logs.
                                    if (rayCastHit.collider.name == "galaxyClash2Promo") {
                                        UnityEngine.Debug.Log("promo button tapped");
                                        if (UnityEngine.PlayerPrefs.GetString("appstore") == "google") {
                                            UnityEngine.Application.OpenURL("market://details?id=com.example.promo.client");
                                        } else {
                                            if (UnityEngine.PlayerPrefs.GetString("appstore") == "amazon") {
                                                UnityEngine.Application.OpenURL("amzn://apps/android?p=com.example.promo.client");
                                            } else {
                                                // For this store the promo opens the stored
                                                // more-games page address rather than a
                                                // promo-specific one.
                                                if (UnityEngine.PlayerPrefs.GetString("appstore") == "ios") {
                                                    UnityEngine.Application.OpenURL(UnityEngine.PlayerPrefs.GetString("moreGamesPage_ios"));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Unity delivers the Android back button as Escape, so back returns to the main menu at
        // any point in the round.
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape)) {
            UnityEngine.Application.LoadLevel("acc_mainMenuScene");
        }
    }
    /// <summary>
    /// Called once per point, both by ScoreScript's trigger and through PlayerKilledADangerObject.
    /// The label is rebuilt from the field on every call so it matches the score.
    /// </summary>
    public virtual void UpdateScoreInGame() {
        scoreInGame++;
        scoreInGame3DText.text = global::Boo.Lang.Runtime.RuntimeServices.op_Addition("Score\n", scoreInGame.ToString());
    }
    public virtual void PlayerKilledADangerObject() {
        UpdateScoreInGame();
    }
    /// <summary>
    /// The ad object is looked up by name on each call. The null check lets a scene without that
    /// object skip the ad instead of throwing.
    /// </summary>
    public virtual void ShowChartBoostAd() {
        if (UnityEngine.GameObject.Find("ChartboostPersistentObject") != null) {
            UnityEngine.GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd_invoked");
        }
    }
    /// <summary>
    /// Ends the round. The best score is replaced only when strictly greater: with a best of 12, a
    /// score of 15 stores 15 and a score of 12 leaves it. The best label is refreshed after the
    /// save so it shows the stored value.
    /// </summary>
    public virtual void GameOver() {
        if (scoreInGame > UnityEngine.PlayerPrefs.GetInt("bestScore")) {
            UnityEngine.PlayerPrefs.SetInt("bestScore", scoreInGame);
        }
        bestScoreGUI3DText.text = global::Boo.Lang.Runtime.RuntimeServices.op_Addition("Best\n", UnityEngine.PlayerPrefs.GetInt("bestScore").ToString());
        // The ad request fires when the stored death count is a multiple of 5, such as 5 or 10. It
        // also fires when the count is 0.
        if (UnityEngine.PlayerPrefs.GetInt("numberOfTimesDied") % 5 == 0) {
            ShowChartBoostAd();
        }
        deaths3DText.text = global::Boo.Lang.Runtime.RuntimeServices.op_Addition("Deaths\n", UnityEngine.PlayerPrefs.GetInt("numberOfTimesDied").ToString());
        // The popup is revealed last, after the labels are updated.
        PostGamePopUp.SetActive(true);
    }
    /// <summary>
    /// Chooses the more-games page by the stored appstore string.
    /// </summary>
    public virtual void OpenMoreGames() {
        // Each branch maps one store string to a PlayerPrefs key that is expected to hold that
        // store's page address. The comparisons are exact and case-sensitive, and a string outside
        // these eight does nothing.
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
    /// <summary>
    /// Opens the platform's leaderboard view through Unity's Social API. No particular board is
    /// chosen here.
    /// </summary>
    public virtual void Showleaderboards() {
        UnityEngine.Social.ShowLeaderboardUI();
    }
    /// <summary>
    /// Uses the same store dispatch as OpenMoreGames but reads the rate-game keys, so a newly added
    /// store needs a branch in both chains.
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
    public virtual void Main() {
    }
}
