using UnityEngine;

/// <summary>
/// Values shared between the scripts and kept across scene loads.
/// </summary>
public static class GlobalValues {
  public static Color CurrentlySelectedButtonColor;
  public static bool is_Moving;
  public static Vector3 CameraDefaultPosition;
  public static Sprite currentImage;
  public static string LoadedSpriteName;
}
