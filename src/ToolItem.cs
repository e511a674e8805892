/*
 * Defines a draggable wash tool and the ToolType enum. While pressed, the tool enables drawing on
 * EpicGame and plays a looped work sound. On release it disables drawing and stops that sound.
 * Each frame it turns to face its direction of movement.
 */
using UnityEngine;

public class ToolItem : MonoBehaviour
{
    public ToolType type;
    public AudioClip workSound;

    private EpicGame game;
    private Vector3 oldPosition;
    private Vector3 currentPosition;
    private Vector3 startPosition;
    private bool soundPlayed;
    //---------------------------------------------------
    void Start()
    {
        game = EpicGame.Instance;
        startPosition = transform.localPosition;
    }
    //---------------------------------------------------
    void Update()
    {
        UpdateRotation();
    }
    //---------------------------------------------------
    void OnPress(bool isPressed)
    {
        game.canDraw = isPressed;

        // The soundPlayed flag keeps repeated press events from starting a second loop or stopping
        // one that was never started.
        if (!soundPlayed && isPressed)
        {
            SoundPlayer.Instance.PlayLoopSound(workSound, 0f, string.Empty);
            soundPlayed = true;
        }
        else if (soundPlayed && !isPressed)
        {
            SoundPlayer.Instance.StopLoopSound(string.Empty);
            soundPlayed = false;
        }
    }
    //---------------------------------------------------
    void UpdateRotation()
    {
        // currentPosition starts at zero, so the first frame measures movement from the local
        // origin.
        oldPosition = currentPosition;
        currentPosition = transform.localPosition;

        Vector3 dir = currentPosition - oldPosition;

        if (dir == Vector3.zero)
            return;

        // Moving up (0,1) gives 0 degrees; moving right (1,0) gives -90, so the tool's up axis
        // points along its motion.
        float lookRot = Mathf.Atan2(-dir.x, dir.y) * Mathf.Rad2Deg;
        Quaternion targetRot = Quaternion.AngleAxis(lookRot, Vector3.forward);

        // Turns at most 500 degrees per second, smoothing sudden reversals of drag direction.
        transform.localRotation = Quaternion.RotateTowards(transform.localRotation, targetRot, 500f * Time.deltaTime);
    }
    //---------------------------------------------------
}

/// <summary>
/// None is the default value 0; the other three match the stage tools listed in CarWashItem.
/// </summary>
public enum ToolType
{
    None,
    Sponge,
    Washer,
    Cleaner
}
