using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The promotion pictures; with none, the gallery has no promotion rows.
/// </summary>
public class CustomAds : MonoBehaviour {
  public List<Texture2D> AdsSequence = new List<Texture2D>();
  public int adOffset;

  public void AssignAds(GameObject slot, int index)
  {
    slot.GetComponent<RawImage>().texture=AdsSequence[index%AdsSequence.Count];
  }
}
