/*
 * Drives one car's washing stages. Each stage shows the car texture for the current index on the
 * component's own UITexture and the next stage's texture on a second UITexture. Every checkDelay
 * seconds it counts the current texture's pixels that are not fully transparent. Once that share
 * falls to completePercent or below, it advances the index, changes the required tool and reloads
 * both textures. After the last stage it marks the car washed and asks EpicGame to switch cars.
 */
using UnityEngine;

public class CarWashItem : MonoBehaviour
{
    public int rewardIndex;
    public int widgetWidth;
    public int widgetHeight;
    public AudioClip nextToolSound;
    public ToolType[] toolType = { ToolType.Sponge, ToolType.Washer, ToolType.Cleaner };
    public ToolType currentToolNeeded = ToolType.Sponge;
    public int completePercent = 15;
    public float checkDelay = 1f;
    public Texture2D[] carTextures;
    public Texture2D currentTexture;
    public Texture2D nextTexture;
    public bool carWashed = false;
    public int currentTextureIndex;
    public UITexture textureL1Component;
    public UITexture textureL2Component;

    /// <summary>
    /// Pixel snapshot re-read on each check so changes made to currentTexture since the last check
    /// are counted.
    /// </summary>
    private Color[] currentTexturePixels;
    public int filledPixels;
    /// <summary>
    /// Set once in Init from the first loaded current texture and used as the denominator of every
    /// later percentage check.
    /// </summary>
    public int maxPixels;
    float delayTimer = 0f;

    //---------------------------------------------------------
    void Awake()
    {
        Init();
    }
    //---------------------------------------------------------
    void Update()
    {
        CheckCurrentTexErase();
    }
    //---------------------------------------------------------
    void Init()
    {
        textureL1Component = GetComponent<UITexture>();

        widgetWidth = textureL1Component.width;
        widgetHeight = textureL1Component.height;

        if (!currentTexture)
        {
            currentTexture = new Texture2D(widgetWidth, widgetHeight);
        }

        if (!nextTexture)
        {
            nextTexture = new Texture2D(widgetWidth, widgetHeight);
        }

        SetPairTextures();

        // Read after SetPairTextures so maxPixels reflects the loaded car image rather than the
        // blank texture created above.
        currentTexturePixels = GetCurrentPixels();
        maxPixels = currentTexturePixels.Length;
    }
    //---------------------------------------------------------
    void CheckCurrentTexErase()
    {
        delayTimer += Time.deltaTime;
        if (delayTimer >= checkDelay)
        {
            delayTimer = 0f;
            if (!carWashed)
            {
                currentTexturePixels = GetCurrentPixels();
                foreach (Color color in currentTexturePixels)
                {
                    if (color.a != 0f)
                    {
                        filledPixels++;
                    }
                }

                // Integer math truncates, so with maxPixels 10000, 1599 opaque pixels gives 15,
                // which meets the default threshold of 15.
                if (filledPixels * 100 / maxPixels <= completePercent)
                {
                    currentTextureIndex++;
                    // With four car textures, passing index 1 sets Washer and index 2 sets
                    // Cleaner; reaching index 3 fails this test and finishes the car.
                    if (currentTextureIndex < carTextures.Length - 1)
                    {
                        ChangeToolNeeded();
                        SetPairTextures();
                    }
                    else
                    {
                        carWashed = true;
                        textureL1Component.enabled = false;
                        EpicGame.Instance.SwitchCars();
                    }
                    SoundPlayer.Instance.PlaySound(nextToolSound);
                }
                // Reset so the next check counts from zero instead of adding to this total.
                filledPixels = 0;
            }
        }
    }
    public void SetTexture(Texture2D tex, int index)
    {
        // Copies the source car image through PNG encoding into the target texture, which is then
        // scaled to the widget size.
        tex.LoadImage(carTextures[index].EncodeToPNG());
        TextureScale.Bilinear(tex, widgetWidth, widgetHeight);
        tex.anisoLevel = 5;
        tex.filterMode = FilterMode.Bilinear;
        tex.Apply();
    }
    void SetNextTexture()
    {
        // On the last stage nothing is loaded, so nextTexture keeps its previous image.
        if (currentTextureIndex < carTextures.Length - 1)
        {
            SetTexture(nextTexture, currentTextureIndex + 1);
        }
    }
    Color[] GetCurrentPixels()
    {
        return currentTexture.GetPixels();
    }
    void ChangeToolNeeded()
    {
        currentToolNeeded = toolType[currentTextureIndex];
    }
    void SetPairTextures()
    {
        SetTexture(currentTexture, currentTextureIndex);
        SetNextTexture();

        textureL1Component.mainTexture = currentTexture;
        textureL2Component.mainTexture = nextTexture;
    }
}
