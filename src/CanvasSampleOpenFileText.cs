/*
 * Lets a button pick one file with the "txt" filter and load it into a Text field. The first
 * chosen path becomes a file URI, and a coroutine waits for the load to finish before copying its
 * text.
 */
using System;
using System.Collections;
using SFB;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CanvasSampleOpenFileText : MonoBehaviour, IPointerDownHandler
{
  public Text output;

  public void OnPointerDown(PointerEventData eventData)
  {
  }

  void Start()
  {
    GetComponent<Button>().onClick.AddListener(OnClick);
  }

  private void OnClick()
  {
    var paths = StandaloneFileBrowser.OpenFilePanel("Title", "", "txt", false);
    if (paths.Length > 0)
    {
      StartCoroutine(OutputRoutine(new Uri(paths[0]).AbsoluteUri));
    }
  }

  private IEnumerator OutputRoutine(string url)
  {
    var loader = new WWW(url);
    yield return loader;
    // The text is read only after the yield, once the load has finished.
    output.text = loader.text;
    loader.Dispose();
  }
}
