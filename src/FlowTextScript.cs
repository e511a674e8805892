/*
 * Shows a floating text label parented to the tagged UI message container. It drifts in a random,
 * mostly upward direction and fades linearly over fadeTime, then destroys itself. Callers set its
 * text and colour, and can place it over a world transform.
 */
using UnityEngine;

public class FlowTextScript : MonoBehaviour
{
    public float fadeTime = 1f;
    public Vector2 offset = Vector2.up;

    private Transform target;
    private float startTime;
    private Vector3 moveDirection;
    private UILabel label;

    Camera gameCamera;
    Camera uiCamera;
    GameObject messageContainer;
    //---------------------------------
    void Awake()
    {
        label = GetComponent<UILabel>();
        uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        messageContainer = GameObject.FindGameObjectWithTag("UIMessageContainer");
        transform.parent = messageContainer.transform;
        transform.localScale = Vector3.one;
    }
    //---------------------------------
    void Start()
    {
        // Taken in Start, so the fade starts from the first frame rather than from creation.
        startTime = Time.time;
        moveDirection = new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(0.1f, 0.3f), 0f);
    }
    //---------------------------------
    void Update()
    {
        transform.Translate(moveDirection * Time.deltaTime);

        float passedTime = Time.time - startTime;
        // With fadeTime 1, alpha is 0.5 after half a second and reaches 0 at one second, when the
        // object is destroyed.
        float alpha = 1f - (passedTime / fadeTime);
        label.alpha = alpha;
        if (alpha <= 0f)
        {
            Destroy(gameObject);
        }
    }
    public void SetText(string text, Color color = new Color())
    {
        label.text = text;
        label.color = color;
    }
    public void SetToTargetPosition(Transform target)
    {
        Vector2 viewportPoint = Camera.main.WorldToViewportPoint(target.position);
        // Projects the target through the main camera to viewport space, scales by the NGUI pixel
        // adjustment and converts with the UI camera into this label's local position.
        transform.localPosition = uiCamera.ViewportToScreenPoint(viewportPoint * UIRoot.GetPixelSizeAdjustment(gameObject));
    }
}
