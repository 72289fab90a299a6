/*
 * Handles the main menu. Clicks are raycast and matched by collider name to start a one- or
 * two-player scene, to exit after an ad request, or to broadcast purchase and restore requests to
 * a persistent IAP object while an in-progress popup shows. Two result methods close that popup,
 * and on success the purchase is recorded in PlayerPrefs. Each menu load resets both two-player
 * win counts.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class MainMenu : UnityEngine.MonoBehaviour {
    private UnityEngine.Ray ray;
    private UnityEngine.RaycastHit rayCastHit;
    public UnityEngine.GameObject exitGameButton;
    public UnityEngine.GameObject inProgressPopup;
    public UnityEngine.GameObject purchaseSuccessfulPopup;

    public MainMenu() {
    }

    public virtual void Awake() {
        // The two-player tallies are zeroed on every menu load, so they persist only across
        // replays of the two-player scene.
        UnityEngine.PlayerPrefs.SetInt("Player1Wins", 0);
        UnityEngine.PlayerPrefs.SetInt("Player2Wins", 0);
    }
    public virtual void Update() {
        ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
        if (UnityEngine.Input.GetMouseButtonDown(0)) {
            ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
            if (UnityEngine.Physics.Raycast(ray, out rayCastHit)) {
                // Tested with its own if, outside the chain below. The names differ, so one hit
                // still triggers at most one action.
                if (rayCastHit.collider.name == "exitGameButton") {
                    DoExitGame();
                }
                if (rayCastHit.collider.name == "1Player") {
                    UnityEngine.Application.LoadLevel("acc_mainGameScene");
                } else {
                    if (rayCastHit.collider.name == "2Player") {
                        UnityEngine.Application.LoadLevel("acc_mainGameScene2Player");
                    } else {
                        if (rayCastHit.collider.name == "removeAdsButton") {
                            // The purchase runs through the IAP object by message. The in-progress
                            // popup stays up until one of the two result methods below hides it.
                            UnityEngine.GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToPurchaseProduct", "removeads");
                            inProgressPopup.SetActiveRecursively(true);
                        } else {
                            if (rayCastHit.collider.name == "restorePurchasesButton") {
                                UnityEngine.Debug.Log("restore button");
                                UnityEngine.GameObject.Find("IAPPersistentObject").BroadcastMessage("TryToRestorePurchases");
                                inProgressPopup.SetActiveRecursively(true);
                            } else {
                                // Tapping the success popup itself dismisses it.
                                if (rayCastHit.collider.name == "purchaseSuccessfulPopup") {
                                    purchaseSuccessfulPopup.SetActiveRecursively(false);
                                }
                            }
                        }
                    }
                }
            }
        }
    }


	/// <summary>
	/// Quits two seconds after the ad request. Invoke finds ExitGameNow by its string name, so that
	/// name must not change.
	/// </summary>
	public virtual void DoExitGame() {
        UnityEngine.Debug.Log("exit game tapped");
        UnityEngine.GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd_invoked");
		Invoke("ExitGameNow", 2f);
	}


	public virtual void ExitGameNow() {
		Application.Quit();
	}

    /// <summary>
    /// Sets the purchase flag to 1, removes the banner ad, and swaps the in-progress popup for the
    /// success popup.
    /// </summary>
    public virtual void DoPurchaseSuccessfulImplementation() {
        PlayerPrefs.SetInt("playerMadeAPurchase", 1);
        AdMobAndroid.destroyBanner();
        inProgressPopup.SetActiveRecursively(false);
        purchaseSuccessfulPopup.SetActiveRecursively(true);
    }

    /// <summary>
    /// Hides both popups and saves no state, returning the menu to a usable state.
    /// </summary>
    public virtual void DoThingsWhenIAPUnsuccessfulOrCancelled() {
        inProgressPopup.SetActiveRecursively(false);
        purchaseSuccessfulPopup.SetActiveRecursively(false);
    }
    public virtual void Main() {
    }
}
