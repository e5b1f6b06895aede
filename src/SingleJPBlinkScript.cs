/*
 * While the main script's flag is 3 and its winning number is not 10, pulses the alpha of that
 * number's highlight image once per frame; otherwise every highlight is fully transparent. The
 * main script is found through the "Main" object in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleJPBlinkScript : MonoBehaviour
{

    public Image[] blinkingGUITexture = new Image[10];
    private GameObject mainGameObject;
    private SingleJPMainScript mainScriptObject;
    int counter;
    int blinkSpeed = 100;
    float foo;
    Color textureColor;
    // Use this for initialization
    void Start()
    {
        mainGameObject = GameObject.Find("Main");
        mainScriptObject = mainGameObject.GetComponent<SingleJPMainScript>();
        textureColor = blinkingGUITexture[0].color;
    }

    // Update is called once per frame
    void Update()
    {
        if (mainScriptObject.GetFlag() == 3 && mainScriptObject.GetWinningNo() != 10)
        {
            Blink(mainScriptObject.GetWinningNo());
        }
        else
        {
            SetAlfaToZero();
        }
    }

    void Blink(int index)
    {
        // counter runs from 1 to 100: alpha falls from 0.99 to 0.5 up to 50, then rises from 0.51
        // to 1.0, so one cycle lasts 100 frames.
        if (counter <= blinkSpeed - 50)
        {
            foo = counter / 100.0f;
            textureColor.a = 1.0f - foo;
            blinkingGUITexture[index].color = textureColor;
        }
        else
        {
            textureColor.a = counter / 100.0f;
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
        foreach (var item in blinkingGUITexture)
        {
            var temp = item.color;
            temp.a = 0;
            item.color = temp;
        }
    }


}
