/*
 * Each frame asks the Main object's STMainScript for its flag and winning number. When the flag is
 * 3 and the number is not 10, the image for the winning number fades in and out; otherwise the
 * alpha of every image is set to zero.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Controls the Blinking of the winning No on Mobile
/// </summary>
public class STBlinkScript : MonoBehaviour {
    GameObject mainGameObject=null;
    STMainScript mainScriptObject=null;
    public Image[] blinkingGUITexture = new Image[10];
    private int counter = 0;
    private int blinkSpeed = 100;
    private float foo;
    Color textureColor;
    void Start()
    { 
		mainGameObject = GameObject.Find("Main");
		mainScriptObject = mainGameObject.GetComponent<STMainScript>();
       textureColor = blinkingGUITexture[0].color;
    }

    void Update()
    {
        //mobile only
        if (mainScriptObject.GetFlag() == 3 && mainScriptObject.GetWinningNo()!=10)
        {
            Blink(mainScriptObject.GetWinningNo());
        }
        else 
        { 
		SetAlfaToZero();
        }
    }
    /// <summary>
    /// counter cycles through 1 to 100 and then wraps. Up to 50, alpha falls from 1 toward 0.5;
    /// from 51 it rises from 0.51 to 1.0. One fade cycle therefore takes 100 frames.
    /// </summary>
    void Blink(int index)
    {
        if (counter <= blinkSpeed - 50)
        {
            foo = counter /100f;
            textureColor.a = 1f-foo;
            blinkingGUITexture[index].color = textureColor;
        }
        else
        {
            textureColor.a = counter /100f;
            blinkingGUITexture[index].color = textureColor;
        }
        if (counter == blinkSpeed)
        {
            counter = 0;
        }
        counter++;
    }
    void SetAlfaToZero()
    {
        foreach (Image textures in blinkingGUITexture)
        {
            Color t = textures.color;
            t.a = 0;
            textures.color = t;
        }
    }
}
