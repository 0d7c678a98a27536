/*
 * Lets a button pick one PNG file through the standalone file browser and show it in a RawImage.
 * Start hooks the click handler, the click turns the chosen path into a file URI, and a coroutine
 * waits for the load before swapping the texture.
 */
using System;
using System.Collections;
using SFB;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CanvasSampleOpenFileImage : MonoBehaviour, IPointerDownHandler
{
  public RawImage output;

  public void OnPointerDown(PointerEventData eventData)
  {
  }

  void Start()
  {
    GetComponent<Button>().onClick.AddListener(OnClick);
  }

  private void OnClick()
  {
    var paths = StandaloneFileBrowser.OpenFilePanel("Title", "", ".png", false);
    if (paths.Length > 0)
    {
      // Only the first path is used, and an empty result leaves the current image as it is.
      StartCoroutine(OutputRoutine(new Uri(paths[0]).AbsoluteUri));
    }
  }

  private IEnumerator OutputRoutine(string url)
  {
    var loader = new WWW(url);
    yield return loader;
    // The texture of the previous load is released before the new one replaces it.
    Destroy(output.texture);
    output.texture = loader.texture;
    loader.Dispose();
  }
}
