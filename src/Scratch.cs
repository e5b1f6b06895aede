using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The scratch card's cover: a texture over the card's number that the brush (PainTexture) wipes
/// away. A press on the card scratches it; auto play scratches it and then ends its round.
/// </summary>
public class Scratch : MonoBehaviour, IPointerDownHandler
{
    public static Scratch obj;

    public RawImage cover;
    public int width = 64, height = 32, brushSize = 4;
    public Color coverColor = Color.gray;
    Texture2D texture;
    int scratched;

    void Awake()
    {
        obj = this;
    }

    void Start()
    {
        ResetCard();
    }

    /// <summary>
    /// Covers the card again for a new ticket.
    /// </summary>
    public void ResetCard()
    {
        texture = new Texture2D(width, height);
        Color[] pixels = new Color[width * height];
        for (int i = 0; i < pixels.Length; i++)
            pixels[i] = coverColor;
        texture.SetPixels(pixels);
        texture.Apply();
        cover.texture = texture;
        scratched = 0;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        StartCoroutine(ScratchCard());
    }

    /// <summary>
    /// Sweeps the brush over the card, one row of strokes a frame; then the broadcast receiver,
    /// paused since the sale, reads the server again.
    /// </summary>
    IEnumerator ScratchCard()
    {
        for (int y = 0; y < height; y += brushSize)
        {
            for (int x = 0; x < width; x += brushSize)
                texture.PainTexture(new Vector2((float)x / width, (float)y / height), brushSize, Color.clear, ref scratched);
            yield return null;
        }
        Globals.RestartBroadcastReseiver();
    }

    public IEnumerator DoAutoScratch()
    {
        yield return ScratchCard();
        AutoSpinControler.thisObj.loop = false;
    }
}
