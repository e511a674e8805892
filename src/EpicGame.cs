/*
 * Erases the current car's top texture under the pointer each frame while canDraw is set, and
 * steps from one car to the next.
 */
using UnityEngine;

public class EpicGame : MonoBehaviour
{
    public static EpicGame Instance;
    public bool canDraw;
    public int brushRadius = 20;
    public CarWashItem[] cars;

    private int currentCar;
    //---------------------------------
    void Awake()
    {
        Instance = this;
    }
    //---------------------------------
    void Update()
    {
        if (!canDraw)
            return;

        CarWashItem car = cars[currentCar];
        Vector3 pointer = Input.mousePosition - car.transform.position;
        Color[] pixels = car.currentTexture.GetPixels();
        for (int i = 0; i < pixels.Length; i++)
        {
            // Pixel i sits at column i % widgetWidth and row i / widgetWidth, measured from the
            // widget centre; with width 200 and height 100, i = 10100 is the centre.
            float dx = i % car.widgetWidth - car.widgetWidth / 2 - pointer.x;
            float dy = i / car.widgetWidth - car.widgetHeight / 2 - pointer.y;
            if (dx * dx + dy * dy <= brushRadius * brushRadius)
                pixels[i].a = 0f;
        }
        car.currentTexture.SetPixels(pixels);
        car.currentTexture.Apply();
    }
    //---------------------------------
    public void SwitchCars()
    {
        // Past the last car nothing changes; otherwise the current car is hidden and the next one
        // shown.
        if (currentCar < cars.Length - 1)
        {
            cars[currentCar++].gameObject.SetActive(false);
            cars[currentCar].gameObject.SetActive(true);
        }
    }
}
