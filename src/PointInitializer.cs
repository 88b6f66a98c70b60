using UnityEngine;

/// <summary>
/// The drawing's first child holds one group of points per colour number.
/// </summary>
public class PointInitializer : MonoBehaviour {

  /// <summary>
  /// Shows the points of this colour number and hides every other group.
  /// </summary>
  public void OnColorIsClicked(int number)
  {
    Transform groups=transform.GetChild(0);
    for(int i=0;i<groups.childCount;i++)
      groups.GetChild(i).gameObject.SetActive(i==number);
  }
}
