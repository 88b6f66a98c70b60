/*
 * At start, fills this object with one numbered color button for each child of ParentReference.
 * Each button copies that child's color and calls its Set_On when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChildIndexController : MonoBehaviour {

  public GameObject Reference;
  public GameObject ParentReference;
  // Use this for initialization
  void Start () {
    
    for(int i=0;i<ParentReference.transform.childCount;i++){

      GameObject newObj = Instantiate(Reference, transform, false);
      newObj.transform.SetParent(transform, false);
      
      // The label is the new button's sibling index. It matches i only when this transform starts
      // with no children.
      newObj.transform.GetChild(0).GetComponent<Text>().text=newObj.transform.GetSiblingIndex().ToString();
      
      newObj.GetComponent<Image>().color=ParentReference.transform.GetChild(i).GetComponent<myColor>().ThisColor;

      newObj.GetComponent<Button>().onClick.AddListener(ParentReference.transform.GetChild(i).GetComponent<myColor>().Set_On);
    
    }

  }
	
  public void OnFooterButtonClick()
  {
    Debug.Log("hello i am delegate");
  }
	
}
