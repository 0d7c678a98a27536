/*
 * Lets a button pick several files of any type and show their combined text. Every chosen path
 * becomes a file URI. One coroutine loads the files in order and writes the Text field once, after
 * the last load ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SFB;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CanvasSampleOpenFileTextMultiple : MonoBehaviour, IPointerDownHandler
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
    var paths = StandaloneFileBrowser.OpenFilePanel("Open File", "", "", true);
    if (paths.Length > 0)
    {
      List<string> uriList = new List<string>(paths.Length);
      for (int i = 0; i < paths.Length; i++)
      {
        uriList.Add(new Uri(paths[i]).AbsoluteUri);
      }

      StartCoroutine(OutputRoutine(uriList.ToArray()));
    }
  }

  private IEnumerator OutputRoutine(string[] urlArr)
  {
    string outputText = "";
    for (int i = 0; i < urlArr.Length; ++i)
    {
      var loader = new WWW(urlArr[i]);
      yield return loader;
      // Texts are joined with no separator, so files holding "ab" and "cd" give "abcd".
      outputText += loader.text;
      loader.Dispose();
    }

    output.text = outputText;
  }
}
