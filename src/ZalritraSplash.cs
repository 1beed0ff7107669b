/*
 * Declares an attribute whose constructor takes a Type and keeps nothing, and a splash component
 * that loads the Play scene as soon as it starts.
 */
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
    public MonoPInvokeCallbackAttribute(System.Type type) {
    }
}

public class ZalritraSplash : MonoBehaviour {
    void Start() {
        LoadScene ();

    }

    // Update is called once per frame
    void Update() {}

    void LoadScene() {
        Application.LoadLevel("Play");
    }
}
