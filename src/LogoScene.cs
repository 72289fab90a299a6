/*
 * Caps the frame rate at 60 and loads the scene "acc_mainMenuScene" three seconds after this scene
 * starts.
 */
using UnityEngine;

[System.Serializable]
public class LogoScene : MonoBehaviour
{
    public virtual void Start()
    {
        Application.targetFrameRate = 60;
        Invoke("LoadMainMenu", 3f);
    }

    public virtual void LoadMainMenu()
    {
        Application.LoadLevel("acc_mainMenuScene");
    }
}
