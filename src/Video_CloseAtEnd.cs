/*
 * Closes a video panel when playback reaches the end or when Close_Video is called. It plays a
 * closing animation, then deactivates the object half a second later.
 */
using UnityEngine;
using UnityEngine.Video;

public class Video_CloseAtEnd : MonoBehaviour
{

  Animator Compo;

  // Start is called before the first frame update
  void Start()
  {
    Compo = GetComponent<Animator>();

    GetComponent<VideoPlayer>().loopPointReached += EndReached;
  }

  void EndReached(UnityEngine.Video.VideoPlayer vp)
  {
    Close_Video();
  }

  public void Close_Video()
  {
    // Fetching the Animator again lets a call made before Start has run still find it.
    Compo = GetComponent<Animator>();

    Compo.Play("Video_finishing_Animation");

    Invoke("Deactive_Video", 0.5f);

  }

  void Deactive_Video()
  {

    gameObject.SetActive(false);

  }
}
