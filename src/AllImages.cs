/*
 * Keeps a texture array on an object that persists across scene loads.
 */
using UnityEngine;

public class AllImages : MonoBehaviour {
    public Texture2D[] tex;

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
