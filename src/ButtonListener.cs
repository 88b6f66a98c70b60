/*
 * Drives two kinds of buttons. Palette buttons pick a paint color for the drawing and mark a
 * region number as done once its drawing part is empty. Picture buttons either open a promotion
 * link or store the chosen sprite and fade into painting after an interstitial ad.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using unitycoder_MobilePaint;


public class ButtonListener : AdsCalling {

  
	public int parentIndex;

  GameObject DrawingCanvas;


	// Use this for initialization
	void Start ()
  {
   DrawingCanvas=GameObject.FindGameObjectWithTag("Drawing");
  }

  public void OnColorClick()
  {
      // Acts only when the clicked button is not already enlarged. Unselected buttons sit at 0.8
      // and the selected one at 1.0, so reclicking the current color does nothing.
      if(EventSystem.current.currentSelectedGameObject.GetComponent<RectTransform>().localScale.x<0.9f)
      {
      // Resets every sibling, this button included, to the unselected look before this one is
      // enlarged below.
      for(int i=0; i<transform.parent.childCount; i++)
      {
      transform.parent.GetChild(i).GetComponent<Button>().interactable=true;
      transform.parent.GetChild(i).GetComponent<RectTransform>().localScale=new Vector3(0.8f,0.8f,1);
      }
      GetComponent<Button>().interactable=true;
      GetComponent<RectTransform>().localScale=new Vector3(1f,1f,1);
      GlobalValues.CurrentlySelectedButtonColor=GetComponent<Image>().color;
      GameObject.FindGameObjectWithTag("Drawing").GetComponent<MobilePaint>().enableMouse=false;
      // The number shown in child 0's Text is the region index passed on. It must parse as an
      // integer, or Convert.ToInt32 throws.
      GameObject.FindGameObjectWithTag("Drawing").GetComponent<PointInitializer>().OnColorIsClicked(Convert.ToInt32(this.transform.GetChild(0).GetComponent<Text>().text));
      }
	 
  }

  void Update()
  {
    // Uses the button's number as a child index under the drawing canvas's first child. When that
    // entry has no children left, the number is hidden and child 1, the done marker, is shown.
    // Checked every frame.
    if(DrawingCanvas.transform.GetChild(0).GetChild(Convert.ToInt32(this.transform.GetChild(0).GetComponent<Text>().text)).childCount==0)
    {
      this.transform.GetChild(0).GetComponent<Text>().enabled=false;
      this.transform.GetChild(1).gameObject.SetActive(true);
    }
      

  }

   public void clickButton(Image image)
   {
    
    GameObject button = EventSystem.current.currentSelectedGameObject;
    // The parent's name must be numeric. Every fifth slot (0, 5, 10, …) is a promotion; the rest
    // are paintable pictures. This local hides the public field of the same name.
    int parentIndex = Convert.ToInt32(button.transform.parent.name);

     if(parentIndex%5==0)
      OnPromotionClick(image);
     else    
       OnButtonClick(image);
   }

   void OnButtonClick(Image image)
   {
     Debug.Log("oye ye to Paint ha");
     // The sprite and its name go through GlobalValues for whatever runs after the fade.
     GlobalValues.currentImage = image.sprite;
     GlobalValues.LoadedSpriteName=image.sprite.name;
     FadingController fc = GameObject.FindGameObjectWithTag("FadingController").GetComponent<FadingController>();
     // Inherited from AdsCalling; called before the fade starts.
     googleInterstitialAds();
     fc.Fade_In(null);
     // Set right after Fade_In is called, naming the action for the fade controller.
     fc.CalledFunction = "OnPaintScene";
   }

   void OnPromotionClick(Image image)
   {
    Links links= GameObject.FindGameObjectWithTag("Links").GetComponent<Links>(); 
    // Sprite names "0" to "18" select the same index in links.links. Any other name opens nothing.
    switch(image.sprite.name)
    {
        case "0": Application.OpenURL(links.links[0]);break;
        case "1": Application.OpenURL(links.links[1]);break;
        case "2": Application.OpenURL(links.links[2]);break;
        case "3": Application.OpenURL(links.links[3]);break;
        case "4":Application.OpenURL(links.links[4]);break;
        case "5":Application.OpenURL(links.links[5]);break;
        case "6":Application.OpenURL(links.links[6]);break;
        case "7":Application.OpenURL(links.links[7]);break;
        case "8":Application.OpenURL(links.links[8]);break;
        case "9":Application.OpenURL(links.links[9]);break;
        case "10": Application.OpenURL(links.links[10]);break;
        case "11": Application.OpenURL(links.links[11]);break;
        case "12":Application.OpenURL(links.links[12]);break;
        case "13":Application.OpenURL(links.links[13]);break;
        case "14": Application.OpenURL(links.links[14]);break;
        case "15": Application.OpenURL(links.links[15]);break;
        case "16":Application.OpenURL(links.links[16]);break;
        case "17":Application.OpenURL(links.links[17]);break;
        case "18":Application.OpenURL(links.links[18]);break;
    }
   }

  

  
}
