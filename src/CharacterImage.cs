/*
 * Animates a character by swapping the renderer's main texture between two frames. The swap is
 * repeated on a fixed interval, 0.3 seconds unless set otherwise in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class CharacterImage : MonoBehaviour
{
    public Texture characterImage_frame1;

    public Texture characterImage_frame2;

    public float rateToAnimateCharacter;

    private Renderer characterImageRenderer;

    private int currentFrame;

    public CharacterImage()
    {
        rateToAnimateCharacter = 0.3f;
    }

    public virtual void Start()
    {
        characterImageRenderer = renderer;
        // The rate is read only here, so changing rateToAnimateCharacter after Start does not
        // change the interval.
        InvokeRepeating("UpdateCharacterImage", rateToAnimateCharacter, rateToAnimateCharacter);
    }

    public virtual void UpdateCharacterImage()
    {
        // currentFrame toggles 0, 1, 0, so frame1 is shown on the first tick.
        if (currentFrame == 0)
        {
            characterImageRenderer.material.mainTexture = characterImage_frame1;
            currentFrame = 1;
        }
        else
        {
            characterImageRenderer.material.mainTexture = characterImage_frame2;
            currentFrame = 0;
        }
    }
}
