/*
 * Builds a 100×100 solid red PNG once in Awake. On each button click it writes those same bytes to
 * the path that the save panel returns.
 */
using System.IO;
using SFB;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CanvasSampleSaveFileImage : MonoBehaviour, IPointerDownHandler
{
  public Text output;

  private byte[] _textureBytes;

  void Awake()
  {
    int width = 100;
    int height = 100;
    var texture = new Texture2D(width, height, TextureFormat.RGB24, false);
    for (int x = 0; x < width; x++)
    {
      for (int y = 0; y < height; y++)
      {
        texture.SetPixel(x, y, Color.red);
      }
    }

    texture.Apply();
    // Only the encoded bytes are kept. The texture is destroyed right after, so every save writes
    // the same buffer.
    _textureBytes = texture.EncodeToPNG();
    Destroy(texture);
  }

  public void OnPointerDown(PointerEventData eventData)
  {
  }

  void Start()
  {
    GetComponent<Button>().onClick.AddListener(OnClick);
  }

  public void OnClick()
  {
    var path = StandaloneFileBrowser.SaveFilePanel("Title", "", "sample", "png");
    // A null or empty path means no file was chosen, and nothing is written.
    if (!string.IsNullOrEmpty(path))
    {
      File.WriteAllBytes(path, _textureBytes);
    }
  }
}
