using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades its Image in, then calls the method named by CalledFunction, read when the fade ends.
/// </summary>
public class FadingController : MonoBehaviour {
  public string CalledFunction;

  public void Fade_In(object caller)
  {
    StartCoroutine(FadeIn());
  }

  IEnumerator FadeIn()
  {
    Image image=GetComponent<Image>();
    Color start=image.color;
    for(int i=1;i<=4;i++)
    {
      yield return null;
      image.color=new Color(start.r,start.g,start.b,start.a+(1-start.a)*i/4);
    }
    Invoke(CalledFunction,0);
  }

  public void OnPaintScene()
  {
    SceneManager.LoadScene("PaintScene");
  }
}
