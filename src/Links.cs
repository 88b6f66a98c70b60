using UnityEngine;

/// <summary>
/// The promotion addresses, opened by the promotion tile whose sprite name is the index.
/// </summary>
public class Links : MonoBehaviour {
  public string[] links;
}
