using UnityEngine;

/// <summary>
/// One colour group of the drawing; its footer button selects ThisColor.
/// </summary>
public class myColor : MonoBehaviour {
  public Color ThisColor;

  public void Set_On()
  {
    GlobalValues.CurrentlySelectedButtonColor=ThisColor;
  }
}
