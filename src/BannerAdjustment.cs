/*
 * Every frame, sets this element's height from the banner-ad flag and the active scene: 310 in
 * PaintScene or 275 elsewhere while a banner is loaded, otherwise the height captured in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BannerAdjustment : MonoBehaviour
{
  public RectTransform rect;
  public float defaultHeight;

  void Awake()
  {
   rect=GetComponent<RectTransform>();
   // Read before any Update changes the height, so it can be restored once the banner is gone.
   defaultHeight=rect.sizeDelta.y;
  }

  void Update()
  {
    if(Ads_Script.IsBanner_Loaded)
    {
      if(SceneManager.GetActiveScene().name.Equals("PaintScene"))
        rect.sizeDelta=new Vector2(rect.sizeDelta.x,310);
      else
        rect.sizeDelta=new Vector2(rect.sizeDelta.x,275);   
    }
    else

      rect.sizeDelta=new Vector2(rect.sizeDelta.x,defaultHeight);
  }
}
