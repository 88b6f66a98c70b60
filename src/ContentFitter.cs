/*
 * Sizes a horizontal grid to fit its children and then shows them one by one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ContentFitter : MonoBehaviour {

  private bool shake;
	// Use this for initialization
	void Start ()
  {
   // Delayed half a second before the first sizing and reveal.
   Invoke("ChangeSize",0.5f);
  }

  public void AddingListeners()
  {
    for(int i=0; i<transform.childCount; i++)
    {
      Debug.Log("AddingListeners");
      // Each child button click resizes the grid and runs the reveal again.
      transform.GetChild(i).GetComponent<Button>().onClick.AddListener(ChangeSize);
    }
  }

  public void InvokeChangeSize()
  {
    Invoke("ChangeSize",0.5f);
  }
	
	public void ChangeSize ()
  {

    // Width is one cell plus spacing per child. Cell 200 and spacing 20 with 5 children give 1100.
    GetComponent<RectTransform>().sizeDelta=new Vector2((GetComponent<GridLayoutGroup>().cellSize.x+GetComponent<GridLayoutGroup>().spacing.x)*transform.childCount,0);
    StartCoroutine(SetOn());
  }

  public void ChangeSizeByDeleting1Row()
  {
    // Shrinks the width by exactly one cell plus spacing.
    GetComponent<RectTransform>().sizeDelta=new Vector2( GetComponent<RectTransform>().sizeDelta.x-(GetComponent<GridLayoutGroup>().cellSize.x+GetComponent<GridLayoutGroup>().spacing.x),0);
  }

  IEnumerator SetOn()
  {
    for(int i=0; i<transform.childCount;i++)
    {
      // Waits a frame end before and after each activation, so children appear one at a time.
      yield return new WaitForEndOfFrame();
      transform.GetChild(i).gameObject.SetActive(true);
      yield return new WaitForEndOfFrame();
    }
  }
}
